/*
 * Keeps the last selected pack in static state and posts UpdateVipPreview whenever a new pack is
 * chosen.
 */
using UnityEngine;

public class VipPreviewer
{
	private static PurchaseModel selectedPack = null;

	public static PurchaseModel LastSelectedPack
	{
		get { return selectedPack; }
	}

	public static void NewPackSelected(PurchaseModel pack)
	{
		selectedPack = pack;
		NotificationCenter.DefaultCenter.PostNotification(null, "UpdateVipPreview");
	}
}
