// Stands in for NGUI's SpringPanel: eases a panel's transform toward 'target' each frame, moving
// its clip range the other way so the clipped area stays put on screen.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update()
	{
		Transform t = transform;
		Vector3 before = t.localPosition;
		float k = 1f - Mathf.Exp(-strength * Time.deltaTime);
		Vector3 after = before + (target - before) * k;
		Vector3 rest = target - after;
		bool arrived = rest.x * rest.x + rest.y * rest.y + rest.z * rest.z < 0.0001f;
		if (arrived)
		{
			after = target;
		}
		t.localPosition = after;

		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector4 cr = panel.clipRange;
			cr.x -= after.x - before.x;
			cr.y -= after.y - before.y;
			panel.clipRange = cr;
		}

		if (arrived)
		{
			enabled = false;
			if (onFinished != null)
			{
				onFinished();
			}
		}
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null)
		{
			sp = go.AddComponent<SpringPanel>();
		}
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}
