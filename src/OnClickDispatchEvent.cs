/*
 * When clicked, dispatches the configured event on this object or globally, chosen by the local
 * flag.
 */
using UnityEngine;

public class OnClickDispatchEvent : MonoBehaviour
{
	[SerializeField]
	private string eventName;

	[SerializeField]
	private bool local = true;

	private void OnClick()
	{
		if(local)
			gameObject.DispatchEvent(eventName);
		else
			gameObject.DispatchGlobalEvent(eventName);
	}
}
