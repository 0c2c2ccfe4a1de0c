using UnityEngine;

/// <summary>
/// The popup that shows the daily goals.
/// </summary>
public class DailyGoalsPopup : MonoBehaviour
{
}
