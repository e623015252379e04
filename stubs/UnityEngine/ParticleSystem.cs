// Stand-in for the Unity engine (headless): ParticleSystem, keeping playback time; no particles are simulated or drawn.
// A placeholder system is a one-second burst: it plays from Play until startDelay + duration + startLifetime has passed
// in game time (at least through the frame Play was called in), or until Stop when it loops.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public float startDelay;
		public float startLifetime = 1f;
		public bool loop;
		public bool playOnAwake;

		bool m_Playing;
		float m_Time;	// playback time at m_Mark
		float m_Mark;	// game time when m_Time was taken
		int m_Frame = -1;

		public float time
		{
			get { return m_Playing ? m_Time + Time.time - m_Mark : m_Time; }
			set { m_Time = value; m_Mark = Time.time; }
		}

		public bool isPlaying
		{
			get
			{
				if (!m_Playing) return false;
				if (loop || Time.frameCount == m_Frame || time < startDelay + duration + startLifetime) return true;
				Stop(false);
				return false;
			}
		}

		// Headless, no particle is ever emitted.
		public int particleCount { get { return 0; } }

		ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new ParticleSystem[] { this };
		}

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				if (!p.isPlaying) p.time = 0f;
				p.m_Playing = true;
				p.m_Frame = Time.frameCount;
			}
		}

		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				p.m_Time = p.time;
				p.m_Playing = false;
			}
		}

		// Removes the live particles; headless there are none, and playback goes on as it was.
		public void Clear() { }
	}
}
