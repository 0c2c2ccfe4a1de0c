using UnityEngine;

/// <summary>
/// Company (QA) devices: their club points are traced on screen instead of sent to the server. A
/// device is one when it has been switched to one (saved in PlayerPrefs).
/// </summary>
public class AllowedDevices
{
	public const string KEY_COMPANY_DEVICE = "allowed_devices_company";

	public static bool CompanyDevice()
	{
		return PlayerPrefs.GetInt(KEY_COMPANY_DEVICE, 0) == 1;
	}
}
