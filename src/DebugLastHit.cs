using UnityEngine;

/// <summary>
/// Debug window showing the last winning hit; the debug panel shows it.
/// </summary>
public class DebugLastHit : MonoBehaviour
{
}
