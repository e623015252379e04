/*
 * Abstract base for mission floor events. Start arms an event, and then each Update call drives a
 * three-phase cycle: Init on the first tick, UpdateEvent on every tick until a subclass calls
 * SetFaseEnd, and then End, which clears isEvent so that Update returns false. Init(eventMng,
 * uiMng) must be called before the UI and manager-backed helpers, because they read UIMng and
 * EventMng. The constructor loads MissionData into _Data and SaveEvent stores it back. The
 * remaining protected helpers wrap fade, sound, battle-skip UI and floor-manager calls for
 * subclasses.
 */
using System;
using UnityEngine;

public abstract class MEventBase
{
	/// <summary>フェード時間(0.25)</summary>
	protected const float FADE_TIME_FAST		= 0.25f;
	/// <summary>フェード時間(0.50)</summary>
	protected const float FADE_TIME				= 0.5f;
	/// <summary>フェード時間(1.00)</summary>
	protected const float FADE_TIME_SLOW		= 1.0f;

	// Field ---------------------------------------

	enum EFase {
		eInit,
		eWait,
		eEnd,
	}

	/// <summary>
	/// Phase of the Update cycle: it defaults to eInit, is advanced to eWait before the subclass
	/// Init runs, and is set to eEnd by SetFaseEnd.
	/// </summary>
	EFase					m_Fase;			//!< ステップ
	protected MissionData	_Data;

	MissionFloorArea.EType	eventType;

	/// <summary>イベント中か？</summary>
	public bool isEvent {
		get; private set;
	}

	public bool isSuccess {
		get; protected set;
	}

	// PROC ---------------------------------

	/// <summary>初期化</summary>
	protected abstract void Init();

	/// <summary>イベント中</summary>
	protected abstract void UpdateEvent();

	// Property ------------------------------------

	/// <summary>イベントのFloor情報</summary>
	public MissionFloorArea Floor { get; private set; }
	/// <summary>イベント管理へのアクセッサ</summary>
	public MEventMng EventMng { get; private set; }
	public MissionUIManager UIMng { get; private set; }

	public MEventBase( MissionFloorArea floor )
	{
		isEvent		= false;
		isSuccess	= false;
		Floor		= floor;
		// _Data is read from local game data here; SaveEvent puts it back and writes the game
		// data.
		_Data		= ZALDENEXApp.SharedInstance.LocalData.GameData.Get<MissionData>();
	}

	public void SaveEvent()
	{
		ZALDENEXApp.SharedInstance.LocalData.GameData.Set<MissionData>( _Data );
		ZALDENEXApp.SharedInstance.LocalData.WriteToGameData();
	}

	public void Init( MEventMng eventMng, MissionUIManager uiMng )
	{
		EventMng	= eventMng;
		UIMng		= uiMng;
	}

	public void UpdateFloor( MissionFloorArea floor )
	{
		Floor		= floor;
	}

	public virtual bool Start( MissionFloorArea.EType eventType )
	{
		// While an event is already running, Start returns false and leaves eventType unchanged,
		// so a second Start cannot restart it.
		if ( isEvent ) {
			return	false;
		}

		isEvent			= true;
		this.eventType	= eventType;
		return	true;
	}

	public bool Update()
	{
		if ( !isEvent ) {
			return	false;
		}

		switch ( m_Fase ) {
		case EFase.eInit:
			// Advancing before calling Init lets a subclass Init call SetFaseEnd without this
			// increment overwriting it.
			m_Fase++;
			Init();
			break;
		case EFase.eWait:
			UpdateEvent();
			break;
		case EFase.eEnd:
			End();
			break;
		}

		// On the tick that End runs this returns false, so the caller sees the event finish on
		// that same call.
		return	isEvent;
	}

	protected void SetFaseEnd()
	{
		m_Fase	= EFase.eEnd;
	}

	bool End()
	{
		if ( !isEvent ) {
			return( false );
		}
		isEvent	= false;
		return( true );
	}

	/// <summary>
	/// ミッションに成功した時に呼ばれる
	/// </summary>
	public virtual void MissionSuccess( SceneMission scene )
	{
	}

	public virtual void MissionFailed( SceneMission scene )
	{
	}

	public virtual bool LastUpdate()
	{
		return false;
	}

	protected void FadeIn( float time )
	{
		AppMng.Inst.GraphicsMng.Fade.In( time );
	}

	/// <summary>フェードアウト</summary>
	/// <param name="time">時間</param>
	protected void FadeOut( float time )
	{
		AppMng.Inst.GraphicsMng.Fade.Out( time );
	}

	/// <summary>フェードが終了しているか？</summary>
	/// <returns>判定</returns>
	protected bool IsFadeEnd()
	{
		return	AppMng.Inst.GraphicsMng.Fade.End;
	}

	/// <summary>FloorのZ軸Optionからボタンを変更する子</summary>
	/// <returns>判定</returns>
	protected int GetBtnOptionFromFloor()
	{
		// Maps IsDispensable to a button option, 1 when true and 0 otherwise; door events pass it
		// to SetBtnMode.
		int		option	= Floor.IsDispensable ? 1 : 0;
		return	option;
	}

	protected void SetBackupFloor()
	{
		GameMng.Inst.MissionInfo.FloorMng.SetBackupFloorArea();
	}

	/// <summary>Floorのバトルフラグを初期化する処理</summary>
	protected void ClearnBackupBattleFloor()
	{
		GameMng.Inst.MissionInfo.FloorMng.CleanBackupFloorBattleArea();
	}
	
	/// <summary>
	/// プレイヤー再生 SEの頃合わせ
	/// </summary>
	/// <param name="type"></param>
	protected void PlayEnemySe( M3DEnemyDefine.EEnemyType type )
	{
		switch ( type ) {
		case M3DEnemyDefine.EEnemyType.eZonbie_Man2_Run:
		case M3DEnemyDefine.EEnemyType.eZonbie_Man2_Attack:
		case M3DEnemyDefine.EEnemyType.eZonbie_Man2_Appear:
			// Both branches play SND2011 with the same arguments, so every enemy type produces the
			// same sound.
			AppMng.Inst.SoundMng.SE.Play( SoundDefine.SE.SND2011, false, false );
			break;
		default:
			AppMng.Inst.SoundMng.SE.Play( SoundDefine.SE.SND2011, false, false );
			break;
		}
	}

	/// <summary>
	/// イベント案内終了後に何かイベント処理が必要か判定し、無ければイベント終了を通知する処理
	/// </summary>
	/// <param name="didEnd"></param>
	protected	void			EventClose( Action didEnd )
	{
		// didEnd must be non-null when IsNewSpecialQuest is false, because this branch calls it
		// directly; in both branches it runs before EventClose returns.
		if ( !GameMng.Inst.MissionInfo.FloorMng.IsNewSpecialQuest() ) {
			didEnd();
			return;
		}
		if ( didEnd != null ) {
			didEnd();
		}
	}

	/// <summary>バトルスキップ表示</summary>
	protected void Disp_SkipBattle()
	{
		// Skip UI is offered only after the tutorial has ended and only for a nonzero enemy id;
		// the enemy's isSkip flag then decides whether it shows.
		if ( !GameMng.Inst.TutorialMng.IsEnd ) {
			return;
		}
		int		id		= Floor.GetEnemyId();
		if ( id == 0 ) {
			return;
		}
		VirtualPlayerInfo	info= GameMng.Inst.VirtaulServerInfo.GetVirtualEnemyInfo( id );
		UIMng.EventUIMng.Disp_SkipBattle( info.isSkip );
	}

	/// <summary>バトルスキップフラグをセットする</summary>
	protected void SetBattleSkipFlag()
	{
		UIMng.EventUIMng.Disp_SkipBattle( false );
		if ( !GameMng.Inst.TutorialMng.IsEnd ) {
			return;
		}
		// The skip UI is hidden first; skip is set only by a Triangle press on this tick and is
		// then reduced to the enemy's isSkip, so it ends true only when both hold.
		GameMng.Inst.MissionInfo.isBattleSkip	= PSP2KeyInput.GetKeyButtonTrigger( PSP2KeyInput.ButtonName.Triangle );
		if ( GameMng.Inst.MissionInfo.isBattleSkip ) {
			int		id		= Floor.GetEnemyId();
			VirtualPlayerInfo	info	= GameMng.Inst.VirtaulServerInfo.GetVirtualEnemyInfo( id );
			GameMng.Inst.MissionInfo.isBattleSkip	= info.isSkip;
		}
	}

	protected	void		Disp_CoinTossEnd( bool disp )
	{
		UIMng.EventUIMng.Disp_CoinTossEnd( disp );
	}

	protected	bool		IsWalkHP()
	{
        QuestInfo info = GameMng.Inst.MissionInfo.FloorMng.GetQuestInfo();
        // Checks the quest's per-move HP cost: HP 5 with Mission_MoveHP 5 passes, while HP 4
        // fails.
        return( GameMng.Inst.PlayerInfo.HP >= info.Mission_MoveHP );
	}

	/// <summary>
	/// 狩りイベントにHUNTTEMPLATEIDによって、告知文章を作成する処理
	/// </summary>
	protected void SetFormatTextHuntFever()
	{
		System.Collections.ArrayList	args		= new System.Collections.ArrayList();
		
		// A template id of zero or below returns early, so the event stage text is left
		// unformatted.
		if ( GameMng.Inst.MissionInfo.FloorMng.MissionStep.HuntTemplateId <= 0 ) {
			return;
		}
		args.Add( LocalizeName.HuntFieldName( GameMng.Inst.MissionInfo.FloorMng.MissionStep.HuntTemplateId ) );

		UIMng.EventStage.SetFormatText( args.ToArray() );
	}
}
