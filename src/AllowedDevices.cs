using UnityEngine;

/// <summary>
/// Company (QA) devices: their club points are traced on screen instead of sent to the server. A
/// device is one when it has been switched to one (saved in PlayerPrefs).
/// </summary>
public class AllowedDevices
{
	public const string KEY_COMPANY_DEVICE = "allowed_devices_company";

	/// <summary>
	/// Makes this device a company device, or a player's again.
	/// </summary>
	public static void SwitchDevice()
	{
		PlayerPrefs.SetInt(KEY_COMPANY_DEVICE, CompanyDevice() ? 0 : 1);
		PlayerPrefs.Save();
	}

	public static bool CompanyDevice()
	{
		return PlayerPrefs.GetInt(KEY_COMPANY_DEVICE, 0) == 1;
	}
}
