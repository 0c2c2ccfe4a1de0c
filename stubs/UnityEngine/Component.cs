// Stand-in for the Unity engine (no rendering): Component, Behaviour (enabled drives OnEnable/OnDisable)
// and Collider (world bounds from size and the transform; no physics).
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Collider collider { get { return go.GetComponent<Collider>(); } }

		internal override string GetName() { return ReferenceEquals(go, null) ? base.GetName() : go.name; }

		internal override void SetName(string value)
		{
			if (ReferenceEquals(go, null))
			{
				base.SetName(value);
			}
			else
			{
				go.name = value;
			}
		}

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value)
				{
					return;
				}
				enabledFlag = value;
				if (this is MonoBehaviour)
				{
					EngineHost.Refresh((MonoBehaviour)this);
				}
			}
		}

		public bool isActiveAndEnabled { get { return enabledFlag && !destroyed && go.IsLive; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>
		/// Every Collider has a size in this stub; in Unity only BoxCollider does.
		/// </summary>
		public Vector3 size = Vector3.one;

		// World box: size scaled by the transform, around its position (empty when disabled or inactive, as in Unity).
		public Bounds bounds
		{
			get
			{
				if (!enabled || !go.activeInHierarchy)
				{
					return new Bounds(Vector3.zero, Vector3.zero);
				}
				// Rotation and a centre offset are not applied here, whereas Unity's bounds
				// enclose the rotated box around the collider's centre.
				Vector3 s = Vector3.Scale(transform.lossyScale, size);
				return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
	}

	public class BoxCollider : Collider
	{
	}
}
