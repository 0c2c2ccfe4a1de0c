using UnityEngine;

/// <summary>
/// A checkbox that ScriptedUI built in code: a box sprite with a check sprite, toggled by a tap.
/// </summary>
public class ScriptedCheckbox : MonoBehaviour
{
	[SerializeField] private UICheckbox checkbox;

	public UICheckbox Checkbox
	{
		get { return checkbox; }
	}

	internal void Build(bool startsChecked)
	{
		UISprite box = gameObject.AddComponent<UISprite>();
		box.spriteName = "checkbox";
		box.transform.localScale = new Vector3(60f, 60f, 1f);
		gameObject.AddComponent<BoxCollider>();
		checkbox = gameObject.AddComponent<UICheckbox>();
		checkbox.checkSprite = NGUITools.AddChild(gameObject).AddComponent<UISprite>();
		checkbox.checkSprite.spriteName = "check";
		checkbox.isChecked = startsChecked;
	}
}
