using UnityEngine;

/// <summary>
/// Debug window showing the slots engine's state; the debug panel shows it.
/// </summary>
public class DebugSlotsEngine : MonoBehaviour
{
}
