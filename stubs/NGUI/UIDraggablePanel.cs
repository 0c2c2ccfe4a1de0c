// Stands in for NGUI's UIDraggablePanel: drags move the panel (and its clip range the other way)
// along the axes 'scale' allows; ResetPosition aligns the content with the clip area's top-left.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public Vector3 scale = new Vector3(1f, 0f, 0f);
	// 0 = left/top edge of the content at the clip edge, 1 = right/bottom edge.
	public Vector2 relativePositionOnReset = Vector2.zero;

	public UIPanel panel
	{
		get { return GetComponent<UIPanel>(); }
	}

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null)
		{
			Vector4 cr = p.clipRange;
			cr.x -= relative.x;
			cr.y -= relative.y;
			p.clipRange = cr;
		}
	}

	// A press stops a running spring so the finger takes over.
	public void Press(bool pressed)
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (pressed && sp != null)
		{
			sp.enabled = false;
		}
	}

	public void Drag(Vector2 delta)
	{
		MoveRelative(new Vector3(delta.x * scale.x, delta.y * scale.y, 0f));
	}

	public void ResetPosition()
	{
		Vector3 min, max;
		if (!NGUITools.WidgetBounds(transform, transform, out min, out max))
		{
			return;
		}
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null)
		{
			sp.enabled = false;
		}
		Vector4 cr = panel != null ? panel.clipRange : Vector4.zero;
		Vector3 move = Vector3.zero;
		if (scale.x != 0f)
		{
			float left = min.x + relativePositionOnReset.x * (max.x - min.x - cr.z);
			move.x = cr.x - cr.z * 0.5f - left;
		}
		if (scale.y != 0f)
		{
			float top = max.y - relativePositionOnReset.y * (max.y - min.y - cr.w);
			move.y = cr.y + cr.w * 0.5f - top;
		}
		MoveRelative(move);
	}
}
