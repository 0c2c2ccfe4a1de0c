using UnityEngine;

/// <summary>
/// Debug window showing the camera event trace; the debug panel shows it.
/// </summary>
public class DebugCameraEvents : MonoBehaviour
{
}
