/*
 * Counts a 60 s hunt down with Time.deltaTime while running, adds up the elapsed time, and writes
 * whole seconds and milliseconds to two labels. Add extends the remaining time, and IsEnd combines
 * running out with every enemy being dead.
 */
using UnityEngine;

/// <summary>
/// ハントの残り時間。秒と1/1000秒をラベルに出す。ポーズ中 (Time.deltaTime) は進まない。
/// </summary>
public class UITimer : MonoBehaviour
{
	public const float HUNT_TIME = 60.0f;		// ハント時間(秒)

	[SerializeField] private UILabel m_LabelSec = null;
	[SerializeField] private UILabel m_LabelMSec = null;

	private float m_RestTime = HUNT_TIME;
	private float m_PastTime = 0f;
	private bool m_IsRun = false;

	public void Init()
	{
		Reset();
		m_PastTime = 0f;
		m_IsRun = false;
	}

	public void Reset()
	{
		m_RestTime = HUNT_TIME;
		UpdateLabel();
	}

	public void Stop()		{ m_IsRun = false; }
	public void Resume()	{ m_IsRun = true; }

	public void Add( float sec )
	{
		m_RestTime += sec;
		UpdateLabel();
	}

	/// <summary>時間切れか、最後の敵を倒した。カード獲得演出中は終わらせない</summary>
	public bool IsEnd( bool isCardGet )
	{
		HEnemyEmitter emitter = ( SceneHunt.SharedInstance != null ) ? SceneHunt.SharedInstance.EnemyEmitter : null;
		// A pending card-get always defers the end, even when the time is already at zero.
		return !isCardGet && ( m_RestTime <= 0f || ( emitter != null && emitter.IsAllDead ) );
	}

	/// <summary>ハントしていた時間(秒)</summary>
	public int GetHuntTime()
	{
		return (int)m_PastTime;
	}

	public void Display( string sec, string msec )
	{
		if( m_LabelSec != null ) m_LabelSec.text = sec;
		if( m_LabelMSec != null ) m_LabelMSec.text = msec;
	}

	private void UpdateLabel()
	{
		float rest = Mathf.Max( 0f, m_RestTime );
		int sec = (int)rest;
		// Negative time shows as zero; e.g. 12.3456 s shows 12 and 345.
		Display( sec.ToString( "00" ), ( (int)( ( rest - sec ) * 1000f ) ).ToString( "000" ) );
	}

	private void Update()
	{
		// Stopping at zero keeps the elapsed time from counting past the end.
		if( !m_IsRun || m_RestTime <= 0f ) return;
		m_RestTime -= Time.deltaTime;
		m_PastTime += Time.deltaTime;
		UpdateLabel();
	}
}
