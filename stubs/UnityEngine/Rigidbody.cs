// Stand-in for the Unity engine (headless): Rigidbody, keeping its velocities (forces change them; nothing is simulated).
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public bool freezeRotation;

		// Force and Acceleration act over one physics step.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
			case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / mass); break;
			case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
			case ForceMode.Impulse: velocity += force / mass; break;
			default: velocity += force; break;
			}
		}

		// A continuous torque over one physics step, with the unit inertia tensor.
		public void AddTorque(Vector3 torque)
		{
			if (!freezeRotation) angularVelocity += torque * Time.fixedDeltaTime;
		}
	}
}
