/*
 * Wraps one attack direction cursor. Init finds dir_cursor_attack_N, where N is idx + 1, under the
 * sight panel. Exec sets its Z rotation and shows the break sprite when isBreak is true and the
 * normal sprite otherwise, or hides both when disp is false.
 */
using UnityEngine;

public class UIDirCursorAttack 
{
	GameObject m_DirCursorAttack;
	UISprite m_UISprite_Normal;
	UISprite m_UISprite_Break;
	public UIDirCursorAttack()
	{
	}
	
	public void Init( int idx )
	{
		m_DirCursorAttack = GameObject.Find( "Panel/Sight/dir_cursor_attack_" + (idx + 1));
		m_UISprite_Normal = m_DirCursorAttack.transform.FindChild("normal").GetComponent<UISprite>();
		m_UISprite_Break = m_DirCursorAttack.transform.FindChild("break").GetComponent<UISprite>();
	}
	public void Exec(bool disp, float elrAngZ, bool isBreak)
	{
		if (disp) 
		{
			Vector3 vec = m_DirCursorAttack.transform.localEulerAngles;
			vec.z = elrAngZ;
			m_DirCursorAttack.transform.localEulerAngles = vec;
			// When displayed, one of the two sprites is visible and never both.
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
