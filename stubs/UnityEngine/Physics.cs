// Stand-in for the Unity engine (headless): Physics.Raycast against the enabled colliders of active objects.
namespace UnityEngine
{
	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers);
		}

		// The nearest hit within distance on a layer in layerMask.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 n;
				float t = c.Intersect(ray, out n);
				if (t < 0f || t > distance || (found && t >= hitInfo.m_Distance)) continue;
				found = true;
				hitInfo.m_Collider = c;
				hitInfo.m_Distance = t;
				hitInfo.m_Point = ray.GetPoint(t);
				hitInfo.m_Normal = n;
			}
			return found;
		}
	}
}
