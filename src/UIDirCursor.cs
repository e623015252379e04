/*
 * Wraps one direction-cursor object, found by index under the sight panel, that has separate
 * normal and break sprites. Exec turns it about Z and shows one of the two sprites, or hides both.
 */
using UnityEngine;

public class UIDirCursor 
{
	GameObject m_DirCursor;

	UISprite m_UISprite_Normal;
	UISprite m_UISprite_Break;
	public UIDirCursor()
	{
	}

	public void Init( int idx )
	{
		// Scene names start at 1, so index 0 finds dir_cursor_1.
		m_DirCursor = GameObject.Find( "Panel/Sight/dir_cursor_" + (idx + 1));
		m_UISprite_Normal = m_DirCursor.transform.FindChild("normal").GetComponent<UISprite>();
		m_UISprite_Break = m_DirCursor.transform.FindChild("break").GetComponent<UISprite>();
	}
	public void Exec(bool disp, float elrAngZ, bool isBreak)
	{
		if (disp) 
		{
			// Only Z is replaced; the existing X and Y rotation is kept.
			Vector3 vec = m_DirCursor.transform.localEulerAngles;
			vec.z = elrAngZ;
			m_DirCursor.transform.localEulerAngles = vec;
			m_UISprite_Normal.enabled = !isBreak;
			m_UISprite_Break.enabled = isBreak;
		}
		else 
		{
			m_UISprite_Normal.enabled = false;
			m_UISprite_Break.enabled = false;
		}
	}

}
