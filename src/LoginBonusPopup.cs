/// <summary>
/// The daily login bonus popup, opened through ConnectionlessPopupManager.
/// </summary>
public class LoginBonusPopup : ConnectionlessPopupSingleton<LoginBonusPopup>
{
}
