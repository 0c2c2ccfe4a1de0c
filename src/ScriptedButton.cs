/// <summary>
/// A NiceButton that ScriptedUI builds in code; pressing and dragging on it scrolls the panel.
/// </summary>
public class ScriptedButton : NiceButton
{
}
