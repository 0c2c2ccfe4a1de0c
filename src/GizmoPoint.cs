using UnityEngine;

/// <summary>
/// Marks a point for the editor's gizmo view; it does nothing while the game runs.
/// </summary>
public class GizmoPoint : MonoBehaviour
{
}
