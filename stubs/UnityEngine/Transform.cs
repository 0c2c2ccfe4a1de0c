// Stand-in for the Unity engine (no rendering): Transform hierarchy with local/world position and scale
// (world = parent's scale and position applied to local). Nothing here rotates an object, so there is no
// rotation: an object's axes are the world's.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos = Vector3.zero;
		Vector3 localScl = Vector3.one;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Vector3 lossyScale
		{
			get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); }
		}

		public Vector3 forward { get { return Vector3.forward; } }
		public Vector3 right { get { return Vector3.right; } }

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + Vector3.Scale(lossyScale, point);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 v = point - position;
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
		}

		// Keeps the world position and scale, as Unity does.
		public Transform parent
		{
			get { return parentT; }
			set
			{
				if (ReferenceEquals(value, parentT))
				{
					return;
				}
				if (!ReferenceEquals(value, null) && value.IsChildOf(this))
				{
					Debug.LogError("Cannot make " + name + " a child of its own descendant " + value.name);
					return;
				}
				Vector3 worldPos = position;
				Vector3 worldScale = lossyScale;
				AttachTo(value);
				position = worldPos;
				Vector3 s = parentT == null ? Vector3.one : parentT.lossyScale;
				localScl = new Vector3(s.x == 0f ? 0f : worldScale.x / s.x, s.y == 0f ? 0f : worldScale.y / s.y, s.z == 0f ? 0f : worldScale.z / s.z);
				EngineHost.RefreshTree(go);
			}
		}

		internal void AttachTo(Transform p)
		{
			if (!ReferenceEquals(parentT, null))
			{
				EngineHost.RemoveRef(parentT.children, this);
			}
			parentT = p;
			if (!ReferenceEquals(p, null))
			{
				p.children.Add(this);
			}
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (!ReferenceEquals(t.parentT, null))
				{
					t = t.parentT;
				}
				return t;
			}
		}

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// An index out of range throws ArgumentOutOfRangeException from the list here, where Unity
		/// throws UnityException.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; !ReferenceEquals(t, null); t = t.parentT)
			{
				if (ReferenceEquals(t, p))
				{
					return true;
				}
			}
			return false;
		}

		// Path of child names separated by '/', each step among direct children (inactive ones too).
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator()
		{
			// Loops over a copy, so children moved during the loop are all still visited; Unity's
			// enumerator reads children by index as it goes.
			return children.ToArray().GetEnumerator();
		}
	}
}
