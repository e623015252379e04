// Stand-in for the Unity engine (headless): AudioSource, playing nothing audible but keeping time.
// A clip plays for its length in game time (at least through the frame Play was called in), or until Stop when looping.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		bool m_Playing;
		float m_Start;
		float m_Length;
		int m_Frame;

		public bool isPlaying
		{
			get
			{
				if (!m_Playing) return false;
				if (loop || Time.frameCount == m_Frame || Time.time - m_Start < m_Length) return true;
				m_Playing = false;
				return false;
			}
		}

		public void Play()
		{
			m_Playing = true;
			m_Start = Time.time;
			m_Frame = Time.frameCount;
			m_Length = clip != null ? clip.length : 0f;
		}

		public void Stop() { m_Playing = false; }
	}
}
