/// <summary>
/// A text line that ScriptedUI built in code.
/// </summary>
public class ScriptedLabel
{
	public UILabel Label { get; private set; }

	public ScriptedLabel(UILabel label)
	{
		Label = label;
	}
}
