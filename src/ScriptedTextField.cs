/// <summary>
/// An editable text line that ScriptedUI built in code; what is typed is its label's text.
/// </summary>
public class ScriptedTextField : ScriptedLabel
{
	public ScriptedTextField(UILabel label) : base(label)
	{
	}
}
