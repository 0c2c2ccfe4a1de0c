/// <summary>
/// A text line that ScriptedUI built in code.
/// </summary>
public class ScriptedLabel
{
	private UILabel label;

	public ScriptedLabel(UILabel label)
	{
		this.label = label;
	}

	public UILabel Label
	{
		get { return label; }
	}
}
