// Stands in for NGUI's UIButton: isEnabled switches the button's collider, so taps stop reaching it.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	[SerializeField] bool mEnabled = true;

	public bool isEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			return col != null ? col.enabled : mEnabled;
		}
		set
		{
			mEnabled = value;
			Collider col = GetComponent<Collider>();
			if (col != null)
			{
				col.enabled = value;
			}
		}
	}
}
