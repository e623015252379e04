/*
 * Builds a grid of calendar day icons under child anchors named CalenderPoint00, CalenderPoint01
 * and so on. The icons come either from the player's login bonus items or from a campaign bonus
 * list, and every day before the current day gets a stamp. The current day's stamp is hidden
 * during setup and kept in m_TodayStamp. Play later reveals it after a short delay and invokes the
 * caller's callback once. Init must run before Play, and m_IsCampaign must be set before any icon
 * is created because it selects the prefab and the sprite suffixes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZALDENEX.Net;

public class TUICalendar : MonoBehaviour
{
	/// <summary>
	/// Stamp object of the day numbered m_alreadyGotten; it stays unset if no icon was created for
	/// that day.
	/// </summary>
	private GameObject  m_TodayStamp;
	private ItemIconAtlas m_ItemIconAtlas;
	
	/// <summary>
	/// Completion callback for Play; it is cleared after its single call.
	/// </summary>
	private System.Action	m_DidEnd;

	/// <summary>
	/// 1-based number of the current bonus day; only days with smaller numbers are pre-stamped.
	/// </summary>
	private int		m_alreadyGotten;
	private bool	m_IsCampaign;

	/// <summary>
	/// Number of days queried for the regular login bonus: days 1 to 30 map to anchor indexes 0 to
	/// 29.
	/// </summary>
	private static readonly int BONUS_MAX_CNT = 30;
	private static readonly float BEFORE_STAMP_WAIT = 0.2f;
	/// <summary>
	/// Seconds between revealing today's stamp and invoking the completion callback.
	/// </summary>
	private static readonly float AFTER_STAMP_WAIT = 1.5f;

	public TUICalendar()
	{

	}

	//ログインボーナス用
	public void Init( ItemIconAtlas itemIconAtlas )
	{
		m_IsCampaign = false;

		m_ItemIconAtlas = itemIconAtlas;
		m_alreadyGotten = GameMng.Inst.PlayerInfo.Present.GetLoginBonusDay();
		// GetBonusItem takes a 1-based day, so loop index 0 asks for day 1 and fills
		// CalenderPoint00; a day that returns null gets no icon.
		for( int loop = 0; loop < BONUS_MAX_CNT; loop++ ){
			var tmp = GameMng.Inst.PlayerInfo.Present.GetBonusItem( loop + 1);
			if( tmp != null ){
				InitSetIcon( itemIconAtlas, loop, (int)tmp.type_0, (int)tmp.template_id_0 );
			}			
		}
	}

	//ログインキャンペーン用
	public void Init( ItemIconAtlas itemIconAtlas,Tm_logincampaign_bonus_list[] CampagnBonusList,int alreadyGotten )
	{
		// Set first, because InitSetIcon reads it to choose the campaign prefab and the _SB sprite
		// names.
		m_IsCampaign = true;
		
		m_ItemIconAtlas = itemIconAtlas;
		m_alreadyGotten = alreadyGotten;
		// Each list entry becomes the icon at the anchor with the same index; a null list leaves
		// the calendar empty.
		if( CampagnBonusList != null) {
			for( int loop = 0; loop < CampagnBonusList.Length; loop++ ){
				InitSetIcon( itemIconAtlas, loop, (int)CampagnBonusList[loop].type_0, (int)CampagnBonusList[loop].template_id_0 );
			}
		}
	}

	// カレンダーに対して、生成されたアイテム初期化
	private void InitSetIcon( ItemIconAtlas itemIconAtlas, int idx, int type, int templateID  )
	{
		// Anchor names use a two-digit index, so idx 7 looks for CalenderPoint07; an index with no
		// matching anchor is skipped silently.
		Transform pointTransform = transform.FindChild( "CalenderPoint" + idx.ToString("00") );
		if( null == pointTransform ){
			return;
		}
		GameObject point = pointTransform.gameObject;
		
		//カレンダーの生成
		GameObject calender;
		if( !m_IsCampaign ){
			calender = Instantiate( MCSceneAssets.Load( "Title/TUI_LoginCalendar" )) as GameObject;
		} else {
			calender = Instantiate( MCSceneAssets.Load( "Title/TUI_LoginCalendar_SB" )) as GameObject;
		}
		
		ParentChild.MakeParentChild( point, calender );
		// The position and scale are reset after parenting so the icon sits exactly on its anchor
		// at unit scale.
		calender.transform.localPosition = new Vector3( 0f, 0f, 0f );
		calender.transform.localScale = new Vector3( 1f, 1f, 1f);

		//カレンダーに対して初期化
		TUICalendarIcon cal = calender.GetComponent<TUICalendarIcon>();
		cal.Init( itemIconAtlas, idx, type, templateID, m_IsCampaign );
		// Only days strictly before the current day are stamped. For example, with m_alreadyGotten
		// 5, indexes 0 to 3 (days 1 to 4) show stamps and index 4 is today.
		cal.SetActiveStamp( ( idx + 1 ) < m_alreadyGotten  );
		
		// Today's stamp is hidden here so that StampAnim can reveal it as the stamp animation.
		if( m_alreadyGotten == idx + 1 ){
			m_TodayStamp = cal.GetStampIcon();
			m_TodayStamp.SetActive(false);
		}
	}

	//ログインボーナスを獲得した際アニメをスタンプアニメを再生
	public void Play(  System.Action didEnd  )
	{
		m_DidEnd = didEnd;
		StartCoroutine( StampAnim() );
	}
	private IEnumerator StampAnim()
	{
		// Waits briefly, shows today's stamp, then holds so the stamp stays on screen before the
		// callback fires.
		yield return new WaitForSeconds( BEFORE_STAMP_WAIT);
		m_TodayStamp.SetActive( true );
		yield return new WaitForSeconds( AFTER_STAMP_WAIT );

		if( m_DidEnd != null ){
			m_DidEnd();
			m_DidEnd = null;
		}
	}
}
