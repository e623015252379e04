// Stand-in for the Unity engine (headless): Animation, playing blank clips by name (nothing moves).
// Clips are engine assets that are not shipped: a clip asked for by name is made blank (0 seconds) on first use,
// as a placeholder answers for its parts. See AnimationState for how long a clip counts as playing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_States = new List<AnimationState>();

		public AnimationClip clip;
		public WrapMode wrapMode;
		public bool playAutomatically = true;

		public AnimationState this[string name] { get { return State(name); } }

		AnimationState Find(string name)
		{
			for (int i = 0; i < m_States.Count; i++)
				if (m_States[i].name == name) return m_States[i];
			return null;
		}

		AnimationState State(string name)
		{
			AnimationState s = Find(name);
			if (s != null) return s;
			AnimationClip c = clip != null && clip.name == name ? clip : new AnimationClip();
			c.name = name;
			s = new AnimationState(this, c);
			m_States.Add(s);
			return s;
		}

		AnimationState DefaultState()
		{
			if (clip == null)
			{
				clip = new AnimationClip();
				clip.name = name;
			}
			return State(clip.name);
		}

		public AnimationClip GetClip(string name) { return State(name).clip; }
		public int GetClipCount() { return m_States.Count; }

		public bool isPlaying
		{
			get
			{
				for (int i = 0; i < m_States.Count; i++)
					if (m_States[i].IsPlaying) return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = Find(name);
			return s != null && s.IsPlaying;
		}

		public bool Play() { return Play(DefaultState()); }
		public bool Play(string animation) { return Play(State(animation)); }

		// Play stops the other clips of this Animation, as Unity's default PlayMode.StopSameLayer does.
		bool Play(AnimationState s)
		{
			if (!enabled) return false;
			for (int i = 0; i < m_States.Count; i++)
				if (m_States[i] != s) m_States[i].Stop();
			s.Play();
			return true;
		}

		// With nothing to blend, a cross-fade is a Play of the target clip.
		public void CrossFade(string animation, float fadeLength) { Play(State(animation)); }

		public void Stop()
		{
			for (int i = 0; i < m_States.Count; i++) m_States[i].Stop();
		}

		public void Stop(string name)
		{
			AnimationState s = Find(name);
			if (s != null) s.Stop();
		}

		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }
	}
}
