using UnityEngine;

/// <summary>
/// The popup that offers the remove-ads upgrade.
/// </summary>
public class NoAdsPopup : MonoBehaviour
{
}
