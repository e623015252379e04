// Stand-in for the Unity engine (headless): Collider, the base of the physics shapes (only BoxCollider has a shape here).
namespace UnityEngine
{
	public class Collider : Component
	{
		bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger;

		// Distance along the ray to this shape, or a negative number when the ray misses it.
		internal virtual float Intersect(Ray ray, out Vector3 normal)
		{
			normal = Vector3.zero;
			return -1f;
		}
	}
}
