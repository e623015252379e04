// Stand-in for the Unity engine (headless): BoxCollider, a box in its transform's space that rays can hit.
using System;

namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		// Slab test in the box's local space; the world direction is a unit vector, so t is the world distance.
		internal override float Intersect(Ray ray, out Vector3 normal)
		{
			normal = Vector3.zero;
			Transform t = transform;
			Quaternion inv = Quaternion.Inverse(t.rotation);
			Vector3 s = t.lossyScale;
			Vector3 o = inv * (ray.origin - t.position);
			Vector3 d = inv * ray.direction;
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			int axis = -1;
			float sign = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (s[i] == 0f) return -1f;
				float oi = o[i] / s[i] - center[i], di = d[i] / s[i], h = Math.Abs(size[i]) * 0.5f;
				if (di == 0f)
				{
					if (oi < -h || oi > h) return -1f;
					continue;
				}
				float t1 = (-h - oi) / di, t2 = (h - oi) / di;
				float sg = -1f;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; sg = 1f; }
				if (t1 > tMin) { tMin = t1; axis = i; sign = sg; }
				if (t2 < tMax) tMax = t2;
				if (tMin > tMax) return -1f;
			}
			if (tMax < 0f) return -1f;
			if (tMin < 0f) return 0f;	// the ray starts inside the box
			Vector3 n = Vector3.zero;
			if (axis >= 0) n[axis] = sign * Math.Sign(s[axis]);
			normal = (t.rotation * n).normalized;
			return tMin;
		}
	}
}
