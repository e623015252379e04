// Stand-in for the Unity engine (headless): Behaviour, a component that can be enabled or disabled, with the life cycle state the frame driver uses.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool m_enabled = true;
		internal bool m_awoken;		// Awake has run
		internal bool m_onEnabled;	// OnEnable has run and OnDisable has not
		internal bool m_started;	// Start has run

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				Engine.RefreshEnabled(this);
			}
		}
	}
}
