using UnityEngine;

/// <summary>
/// Debug window showing the queued tutorials list; the debug panel shows it.
/// </summary>
public class DebugTutorialQueueEvents : MonoBehaviour
{
}
