/*
 * Shows how many dogs remain using two labels. SetCount writes both labels, UpdateCount decrements
 * the count and rewrites only Label_NumMIN, and IsEnd reports when the count has reached zero.
 */
using UnityEngine;


/// <summary>
/// 犬をだせる回数.
/// </summary>
public class UIPrisonCounter : MCView
{
	private bool m_Init;
	private int m_Count;

	public void Init()
	{
		if( m_Init == true ){
			return;
		}
		InitInternalLabel( false );
		SetDisplay( false );
		m_Init					= true;
	}

	//================================================================================
	//	操作系.
	//================================================================================
	/// <summary>表示できるかどうかの設定を行う.</summary>
	public void	SetDisplay( bool bDisp )
	{
		gameObject.SetActive( bDisp );
	}
	/// <summary>カウントを設定する.</summary>
	/// <param name="count">カウント.</param>
	public void	SetCount( int count )
	{
		m_Count									= count;
		// The 00 format pads to two digits, so 5 shows as 05.
		Labels["Label_NumMAX"].text				= count.ToString( "00" );
		Labels["Label_NumMIN"].text				= count.ToString( "00" );
	}
	/// <summary>カウント減少を行う.</summary>
	public void	UpdateCount()
	{
		--m_Count;
		// Label_NumMAX keeps the value from SetCount while this label counts down; the count is
		// not clamped and keeps falling below zero.
		Labels["Label_NumMIN"].text				= m_Count.ToString( "00" );
	}
	/// <summary>カウント終了判定.</summary>
	/// <returns>カウント終了判定.</returns>
	public bool	IsEnd()
	{
		// True at zero or below.
		return ( m_Count <= 0 );
	}

	//================================================================================
	//	イベント系.
	//================================================================================

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
