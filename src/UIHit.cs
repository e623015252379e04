/*
 * Shows one of the HIT, MISS or +10 sec sprites for half a second, then hides them all.
 */
using UnityEngine;

/// <summary>
/// 撃った結果 (HIT / MISS / +10秒) を少しの間表示する。
/// </summary>
public class UIHit : MonoBehaviour
{
	public enum EDisp
	{
		eHit,
		eMiss,
		e10SecUp,
		eMax,
	}

	private const float DISP_TIME = 0.5f;

	/// <summary>
	/// Slots follow EDisp order; Play enables only the slot whose position equals the enum value,
	/// so reordering either side breaks the match.
	/// </summary>
	[SerializeField] private UISprite[] m_Sprites = new UISprite[(int)EDisp.eMax];	// EDisp 順
	private float m_Time = 0f;

	public void Init()
	{
		Stop();
	}

	public void Play( EDisp disp )
	{
		for( int i = 0; i < m_Sprites.Length; i++ ) {
			if( m_Sprites[i] != null ) m_Sprites[i].enabled = ( i == (int)disp );
		}
		m_Time = DISP_TIME;
	}

	public void Stop()
	{
		foreach( UISprite sprite in m_Sprites ) {
			if( sprite != null ) sprite.enabled = false;
		}
		m_Time = 0f;
	}

	private void Update()
	{
		if( m_Time <= 0f ) return;
		m_Time -= AppMng.DeltaTime;
		if( m_Time <= 0f ) Stop();
	}
}
