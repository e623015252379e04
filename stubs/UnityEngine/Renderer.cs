// Stand-in for the Unity engine (headless): Renderer, holding whether it draws and its material (nothing is drawn).
namespace UnityEngine
{
	public class Renderer : Component
	{
		bool m_Enabled = true;
		Material m_Shared;
		bool m_Instanced;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		public Material sharedMaterial
		{
			get { return m_Shared; }
			set { m_Shared = value; m_Instanced = false; }
		}

		// As in Unity, reading material gives this renderer its own copy of the shared one.
		public Material material
		{
			get
			{
				if (!m_Instanced)
				{
					m_Shared = m_Shared != null ? new Material(m_Shared) : new Material((Shader)null);
					m_Instanced = true;
				}
				return m_Shared;
			}
			set { m_Shared = value; m_Instanced = true; }
		}
	}
}
