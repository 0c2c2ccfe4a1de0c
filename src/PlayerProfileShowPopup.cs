/// <summary>
/// Provides an easy way to add a special NGUI button that sends a message enabling a Player Profile popup
/// </summary>
using System;
using UnityEngine;
public class PlayerProfileShowPopup : MonoBehaviour
{
	[SerializeField] string popUpToEnable;

	void OnClick()
	{
		// popUpToEnable must be an assembly-qualified or resolvable type name deriving from
		// Component; an unresolved name makes MakeGenericMethod throw.
		var type = Type.GetType(popUpToEnable);
		var classType = typeof(PlayerProfilePopupManager);
		var genericMethod = classType.GetMethod("ShowPopUp").MakeGenericMethod(type);
		genericMethod.Invoke(UIPlayerProfileHandler.popUpManager, new object[]{ });
	}
}
