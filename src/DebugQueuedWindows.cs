using UnityEngine;

/// <summary>
/// Debug window showing the queued windows list; the debug panel shows it.
/// </summary>
public class DebugQueuedWindows : MonoBehaviour
{
}
