// Stand-in for the Unity engine (headless): AnimationState, the playback of one clip on an Animation.
// A state plays from Play until its time passes the clip's length (always through the frame Play was called in),
// or until Stop when it loops.
namespace UnityEngine
{
	public class AnimationState : TrackedReference
	{
		readonly Animation m_Owner;
		readonly AnimationClip m_Clip;
		float m_Time;		// playback time at m_Mark
		float m_Mark;		// game time when m_Time was taken
		int m_Frame = -1;	// frame of the last Play
		bool m_Enabled;

		public float speed = 1f;
		public WrapMode wrapMode;

		internal AnimationState(Animation owner, AnimationClip clip)
		{
			m_Owner = owner;
			m_Clip = clip;
			wrapMode = clip.wrapMode;
		}

		public string name { get { return m_Clip.name; } }
		public AnimationClip clip { get { return m_Clip; } }
		public float length { get { return m_Clip.length; } }

		public bool enabled
		{
			get { return m_Enabled; }
			set { if (value != m_Enabled) { time = time; m_Enabled = value; } }
		}

		WrapMode Mode { get { return wrapMode != WrapMode.Default ? wrapMode : m_Owner.wrapMode; } }

		public float time
		{
			get { return m_Enabled ? m_Time + (Time.time - m_Mark) * speed : m_Time; }
			set { m_Time = value; m_Mark = Time.time; }
		}

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 1f; }
			set { time = value * length; }
		}

		internal bool IsPlaying
		{
			get
			{
				if (!m_Enabled) return false;
				WrapMode m = Mode;
				if (m == WrapMode.Loop || m == WrapMode.PingPong || m == WrapMode.ClampForever) return true;
				if (Time.frameCount == m_Frame) return true;
				float t = time;
				if (speed >= 0f ? t < length : t > 0f) return true;
				m_Enabled = false;
				return false;
			}
		}

		internal void Play()
		{
			if (!IsPlaying) time = speed >= 0f ? 0f : length;
			m_Enabled = true;
			m_Frame = Time.frameCount;
		}

		internal void Stop()
		{
			m_Enabled = false;
			m_Time = 0f;
		}
	}
}
