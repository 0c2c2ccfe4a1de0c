// Stand-in for the Unity engine (no rendering): an orthographic Camera looking along +z (position,
// orthographic size, pixel rect) whose projections and frustum planes agree with each other; Screen;
// GeometryUtility.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public int cullingMask = -1;

		// The whole screen.
		public Rect pixelRect
		{
			get { return new Rect(0f, 0f, Screen.width, Screen.height); }
		}

		/// <summary>
		/// Read-only here; Unity's aspect can also be set.
		/// </summary>
		public float aspect
		{
			get
			{
				Rect r = pixelRect;
				return r.height > 0f ? r.width / r.height : 1f;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> result = new List<Camera>();
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
				{
					if (c.enabled)
					{
						result.Add(c);
					}
				}
				return result.ToArray();
			}
		}

		/// <summary>
		/// Every projection here is orthographic and ignores the camera's rotation, while Unity's
		/// projections turn with the transform's rotation and use the field of view for a
		/// perspective camera.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 c = position - transform.position;
			float h = orthographicSize;
			return new Vector3((c.x / (h * aspect) + 1f) * 0.5f, (c.y / h + 1f) * 0.5f, c.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = orthographicSize;
			return transform.position + new Vector3((position.x * 2f - 1f) * h * aspect, (position.y * 2f - 1f) * h, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		/// <summary>
		/// Like the projections, these planes ignore rotation and bound an orthographic box.
		/// </summary>
		internal Plane[] FrustumPlanes()
		{
			Vector3 pos = transform.position;
			Vector3 right = Vector3.right;
			Vector3 up = Vector3.up;
			Vector3 fwd = Vector3.forward;
			float h = orthographicSize;
			float w = h * aspect;
			return new Plane[]
			{
				new Plane(right, pos - right * w),
				new Plane(-right, pos + right * w),
				new Plane(up, pos - up * h),
				new Plane(-up, pos + up * h),
				new Plane(fwd, pos + fwd * nearClipPlane),
				new Plane(-fwd, pos + fwd * farClipPlane)
			};
		}
	}

	public sealed class Screen
	{
		public static int width { get; internal set; } = 960;
		public static int height { get; internal set; } = 640;
	}

	public sealed class GeometryUtility
	{
		// Left, right, bottom, top, near, far; normals point into the view volume.
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			return camera.FrustumPlanes();
		}

		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (Plane p in planes)
			{
				Vector3 e = bounds.extents;
				float reach = Mathf.Abs(p.normal.x) * e.x + Mathf.Abs(p.normal.y) * e.y + Mathf.Abs(p.normal.z) * e.z;
				if (p.GetDistanceToPoint(bounds.center) + reach < 0f)
				{
					return false;
				}
			}
			return true;
		}
	}
}
