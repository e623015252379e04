/*
 * Builds animation clip names from the effect, rank and mode by dropping the leading letter of
 * each enum name, then plays or stops those clips on the Animation component. A separate ping-pong
 * scale tween runs through ScalePlay and ScaleStop.
 */
using UnityEngine;

/// <summary>
/// カード獲得演出の部品 (文字・光・パーティクル)。ランク別のアニメーションを再生する。
/// クリップ名は "CardGet_N_Before" のように 効果_ランク_モード。
/// </summary>
public class UICardEffectAnim : MonoBehaviour
{
	public enum EEffect
	{
		eCardGet,		// 文字
		eGlow,			// 光
		eParticle,		// パーティクル
	}

	public enum EMode
	{
		eBefore,		// 出てくる
		eAfter,			// はける
	}

	private const float SCALE_TIME = 0.5f;
	private const float SCALE_TO = 1.2f;

	private Animation m_Anim;
	private TweenScale m_Scale;
	private string m_Name;

	public void Init( EEffect effect, string rankName )
	{
		m_Anim = GetComponent<Animation>();
		// eGlow with rankName N gives Glow_N.
		m_Name = effect.ToString().Substring( 1 ) + "_" + rankName;
	}

	public void SetDisp( bool disp )
	{
		gameObject.SetActive( disp );
	}

	public void Play( EMode mode = EMode.eBefore )
	{
		if( m_Anim != null ) m_Anim.Play( ClipName( mode ) );
	}

	public void Stop( EMode mode = EMode.eBefore )
	{
		if( m_Anim != null ) m_Anim.Stop( ClipName( mode ) );
	}

	public bool IsEnd()
	{
		return m_Anim == null || !m_Anim.isPlaying;
	}

	/// <summary>拡大縮小を繰り返す</summary>
	public void ScalePlay()
	{
		m_Scale = TweenScale.Begin( gameObject, SCALE_TIME, Vector3.one * SCALE_TO );
		m_Scale.style = UITweener.Style.PingPong;
	}

	public void ScaleStop()
	{
		if( m_Scale != null ) m_Scale.enabled = false;
		// Disabling the tween leaves the last scale it set, so the scale is put back to 1 here.
		transform.localScale = Vector3.one;
	}

	private string ClipName( EMode mode )
	{
		// eAfter adds _After, so Glow_N becomes Glow_N_After.
		return m_Name + "_" + mode.ToString().Substring( 1 );
	}
}
