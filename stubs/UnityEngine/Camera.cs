// Stand-in for the Unity engine (headless): Camera, a projection over the Screen size from the camera's transform (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float depth;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public int cullingMask = -1;

		// The first enabled camera tagged "MainCamera", else the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera[] cams = allCameras;
				for (int i = 0; i < cams.Length; i++)
					if (cams[i].CompareTag("MainCamera")) return cams[i];
				// Unlike Unity, whose Camera.main is null when no enabled camera is tagged
				// MainCamera, this stub falls back to the first enabled camera.
				return cams.Length > 0 ? cams[0] : null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> r = new List<Camera>();
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.enabled) r.Add(c);
				}
				return r.ToArray();
			}
		}

		/// <summary>
		/// Read-only and taken from the whole Screen, whereas Unity's aspect follows the camera's
		/// viewport and can be set.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// Half extents of the view at distance 1 (perspective) or in world units (orthographic).
		Vector2 HalfExtents(float distance)
		{
			float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
			return new Vector2(h * aspect, h);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 e = HalfExtents(orthographic ? 1f : p.z);
			if (e.x == 0f || e.y == 0f) return new Vector3(0.5f, 0.5f, p.z);
			return new Vector3(p.x / e.x * 0.5f + 0.5f, p.y / e.y * 0.5f + 0.5f, p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector2 e = HalfExtents(orthographic ? 1f : v.z);
			Vector3 local = new Vector3((v.x * 2f - 1f) * e.x, (v.y * 2f - 1f) * e.y, v.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			if (orthographic) return new Ray(near, transform.forward);
			Vector3 far = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane + 1f));
			return new Ray(near, far - near);
		}
	}
}
