using UnityEngine;

/// <summary>
/// Debug window showing the rate-and-recommend prompt state; the debug panel shows it.
/// </summary>
public class DebugRateRecommendPanel : MonoBehaviour
{
}
