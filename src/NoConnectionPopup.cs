using System.Collections;
using UnityEngine;

/// <summary>
/// Popup telling that the server could not be reached. Its retry and close buttons post
/// OnNoConnectionPopupEvent with the origin that opened it and event 1 (retry) or 0 (close).
/// </summary>
public class NoConnectionPopup : ConnectionlessPopupSingleton<NoConnectionPopup>
{
	public UILabel messageLabel;
	public GameObject retryButton;
	public GameObject closeButton;

	private string origin;

	public static void ShowPopup(string origin, string message)
	{
		NoConnectionPopup popup = Instance;
		if (popup == null)
		{
			return;
		}
		popup.origin = origin;
		if (popup.messageLabel != null)
		{
			popup.messageLabel.text = message;
		}
		NGUITools.SetActive(popup.gameObject, true);
	}

	private void Awake()
	{
		if (retryButton != null)
		{
			UIEventListener.Get(retryButton).onClick = go => Answer(1);
		}
		if (closeButton != null)
		{
			UIEventListener.Get(closeButton).onClick = go => Answer(0);
		}
	}

	private void Answer(int eventType)
	{
		NGUITools.SetActive(gameObject, false);
		NotificationCenter.DefaultCenter.PostNotification(this, "OnNoConnectionPopupEvent", new Hashtable { { "origin", origin }, { "event", eventType } });
	}
}
