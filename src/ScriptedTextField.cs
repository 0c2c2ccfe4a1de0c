/// <summary>
/// An editable text line that ScriptedUI built in code; what is typed is its label's text.
/// </summary>
public class ScriptedTextField
{
	private UILabel label;

	public ScriptedTextField(UILabel label)
	{
		this.label = label;
	}

	public UILabel Label
	{
		get { return label; }
	}
}
