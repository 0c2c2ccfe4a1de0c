using UnityEngine;

/// <summary>
/// Springs a draggable panel (its own or the nearest one above it) so that a target sits in the
/// middle of the panel's clip area, along the axes the panel drags in.
/// </summary>
public class UICenterOnTarget : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;

	public void RecenterOnGameObject(GameObject target)
	{
		if (draggablePanel == null)
		{
			draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		}
		if (draggablePanel == null || target == null)
		{
			Debug.LogWarning("UICenterOnTarget: no draggable panel or no target to centre on");
			return;
		}
		Transform panelTransform = draggablePanel.transform;
		UIPanel panel = draggablePanel.panel;
		Vector4 clip = panel != null ? panel.clipRange : Vector4.zero;
		Vector3 offset = panelTransform.InverseTransformPoint(target.transform.position) - new Vector3(clip.x, clip.y, 0f);
		offset = new Vector3(draggablePanel.scale.x == 0f ? 0f : offset.x, draggablePanel.scale.y == 0f ? 0f : offset.y, 0f);
		SpringPanel.Begin(draggablePanel.gameObject, panelTransform.localPosition - offset, springStrength).onFinished = onFinished;
	}
}
