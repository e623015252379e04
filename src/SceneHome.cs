/*
 * Home screen. Start opens the footer and hooks its buttons, then opens the weather. It resyncs
 * player data before showing the shortcuts and queuing the sign-board loaders, and requests news
 * for the ticker. Update scrolls the ticker and polls the loaders until each one loads. Scene
 * changes go through Lock, so later taps are ignored until Unlock runs on cancel or failure. Hunt
 * can open up to two pick lists, field then course, built as buttons whose names end in the index.
 * The chosen course is checked for tickets before HUNT_START is sent, except in the tutorial's
 * opening hunt.
 */
using UnityEngine;
using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// ホーム。フッター(ハント・コロシアム・酒場・デッドマン・キャンペーン・アクセス)、右下のショートカット
/// (メール・プレゼント)、天気と時計、お知らせと近況の流れる情報バー、看板を出し、フッターのボタンでそれぞれの画面へ移る。
/// </summary>
public class SceneHome : SceneBase
{
	[SerializeField] private UIInfobarScroll m_Ticker;	// お知らせと近況
	private UIFooter	m_Footer;
	private bool		m_isConnect;	// 通信中・画面移動中はボタンを受け付けない
	private List<HuntStageInfo>	m_HuntFields;	// ハント選択で選んでいるフィールド
	private ServerDefine[]		m_HuntCourses;	// ハント選択で選んでいるコース
	private GameObject			m_HuntSelect;	// 選択肢のボタン(Button_<名前><番号>)とやめるボタン
	private List<LoadEventBillbord.Loader>	m_SignBoardLoaders = new List<LoadEventBillbord.Loader>();	// 取りにゆく前の看板

	void Start()
	{
		m_Footer = UIFooter.Open();
		m_Footer.DidHunt		= OnHunt;
		m_Footer.DidColosseum	= OnColosseum;
		m_Footer.DidBar			= OnBar;
		m_Footer.DidDeadman		= OnDeadman;
		m_Footer.DidCampaign	= OnCampaign;
		m_Footer.DidAccess		= OnAccess;
		m_Footer.Disp();

		UIWeather.Open( UICam );

		// プレゼント・メッセージの数を取り直してからショートカットを出す
		AccessMng.RequestSynchroPlayerData( ( success ) => {
			// The callback can arrive after the scene is destroyed; Unity's null comparison on
			// this stops it touching a dead object.
			if( this == null ) return;
			UIShortCutR shortCut = UIShortCutR.Open( UICam, false );
			shortCut.DidMail		= OnAccess;	// メールとプレゼントはアクセスの画面にある
			shortCut.DidPresent	= OnAccess;
			shortCut.Disp();
			m_Footer.UpdateTicket();
			LoadSignBoards();
		} );
		GameMng.Inst.RecentMng.RequestNewsAndRecent( ( success ) => {
			if( this != null ) SetTicker();
		} );
	}

	void Update()
	{
		m_Ticker.UpdateScroll();
		// 看板はアプリの準備ができてから取りにゆく (できるまで毎フレーム試す)
		m_SignBoardLoaders.RemoveAll( loader => loader.load() );
	}

	// お知らせのタイトルと近況(誰が何をしたか)を並べて流す
	private void SetTicker()
	{
		m_Ticker.Init( null );
		foreach( RocNews news in GameMng.Inst.RecentMng.News )
		{
			m_Ticker.AddChildLabel( news.Title, true );
		}
		foreach( RocRecent recent in GameMng.Inst.RecentMng.Recents )
		{
			// The type is formatted with two digits, so type 3 gives RECENT_TYPE_03.
			m_Ticker.AddChildLabel( recent.TargetPlayerName + " " + Localization.Localize( "RECENT_TYPE_" + recent.RecentType.ToString( "00" ) ), true );
		}
		m_Ticker.isDisp = true;
		m_Ticker.ResetTextPos( 0.0f );
	}

	// 看板: プレイヤー情報(非同期)の看板をサーバーから取り、番号順に横に並べる (1枚目が左端)
	private void LoadSignBoards()
	{
		GameObject parent = new GameObject( "SignBoard" );
		ParentChild.MakeParentChild( UIBase, parent );
		string[] list = GameMng.Inst.PlayerInfo.SignBoardList;
		for( int i = 0; i < list.Length; i++ )
		{
			// Each loader keeps its own index i, so boards that arrive out of order still land at
			// their own position.
			LoadEventBillbord.Loader loader = LoadEventBillbord.Loader.Create( list[i], i );
			loader.setDelegate( ( success ) => {
				if( this == null ) return;
				LoadEventBillbord board = LoadEventBillbord.Create( parent, list[loader.Index] );
				// Boards are offset along x by index: board 2 sits 2 × BANNER_SIZE_X to the right
				// of board 0.
				board.transform.localPosition += new Vector3( (float)( loader.Index * HomeUISignBoard.BANNER_SIZE_X ), 0f, 0f );
			} );
			m_SignBoardLoaders.Add( loader );
		}
	}

	// 画面移動. 一度決まったら他のボタンは効かない
	private bool Lock()
	{
		// Returns false when already locked, and callers then do nothing.
		if( m_isConnect ) return false;
		m_isConnect = true;
		return true;
	}

	private void Unlock()
	{
		m_isConnect = false;
	}

	// ハント: 開いているフィールドが複数あれば選ばせ、そのコース(通常とチケットのコース)が複数あれば選ばせてハント画面へ
	private void OnHunt()
	{
		// チュートリアル: フィールドでオリバーと対決
		if( !TutorialMng.Inst.IsEnd && TutorialMng.Inst.GetDone() == (int)TutorialDefine.ETutorialEvent.eCardbattle )
		{
			if( Lock() ) SceneCardBattle.VsOliver();
			return;
		}
		// チュートリアルの締め (覚醒の後): プロローグ
		if( TutorialMng.Inst.IsRevision( TutorialDefine.ETutorialRivision.eBoostComplete ) )
		{
			if( Lock() ) StartCoroutine( Prologue() );
			return;
		}
		List<HuntStageInfo> fields = GameMng.Inst.HuntInfo.GetValidFieldInfo().FindAll( f => f.IsUnlock() );
		// Lock comes after the count check, so an empty field list never leaves the screen locked.
		if( fields.Count == 0 || !Lock() ) return;
		// チュートリアル中は先頭のフィールドの通常コース
		if( fields.Count == 1 || !TutorialMng.Inst.IsEnd )
		{
			OnField( fields[0] );
			return;
		}
		m_HuntFields = fields;
		string[] labels = new string[fields.Count];
		for( int i = 0; i < fields.Count; i++ )
		{
			// Label is the localized stage name, then the max enemy count, then the fever text.
			labels[i] = Localization.Localize( "HUNT_STAGE_" + HuntStageInfo.HuntTemplateId2Stage( fields[i].HuntID ) ) + " " + fields[i].GetMaxEnemyCount( i ) + FeverText( fields[i].Fever );
		}
		OpenHuntSelect( "Button_Field", labels, "OnTapField" );
	}

	// フィールドのフィーバーゲージ: レベルと進み具合、満タン(フィーバー中)なら残り時間
	private static string FeverText( HuntStageInfo.FeverInfo fever )
	{
		if( !fever.isValid ) return string.Empty;
		// Progress is truncated to a whole percent: 0.456 gives 45%.
		string text = " " + Localization.Localize( "HUNT_FEVER" ) + " Lv" + fever.Level + " " + (int)( fever.GetProgress() * 100f ) + "%";
		if( fever.isFill )
			text += " " + Localization.Localize( "HUNT_FEVER_FULL" ) + string.Format( " {0}:{1:00}:{2:00}", fever.TimeLimit.RestHour, fever.TimeLimit.RestMin, fever.TimeLimit.RestSec );
		return text;
	}

	// 選択肢のボタンを並べる (押すと function に押したボタンが渡る)
	private void OpenHuntSelect( string name, string[] labels, string function )
	{
		m_HuntSelect = new GameObject( "HuntSelect" );
		ParentChild.MakeParentChild( UIBase, m_HuntSelect );
		// The <= makes one extra pass; the last button is the cancel button.
		for( int i = 0; i <= labels.Length; i++ )
		{
			GameObject button = new GameObject( i < labels.Length ? name + i : "Button_Cancel" );
			ParentChild.MakeParentChild( m_HuntSelect, button );
			UIButtonMessage msg = button.AddComponent<UIButtonMessage>();
			msg.target = gameObject;
			msg.functionName = i < labels.Length ? function : "OnTapCancel";
			GameObject label = new GameObject( "Label" );
			ParentChild.MakeParentChild( button, label );
			label.AddComponent<UILabel>().text = i < labels.Length ? labels[i] : Localization.Localize( "COMMON_CANCEL" );
		}
	}

	private int CloseHuntSelect( GameObject button )
	{
		Destroy( m_HuntSelect );
		// Only the last character of the name is parsed, so this reads indexes 0 to 9.
		return int.Parse( button.name.Substring( button.name.Length - 1 ) );
	}

	void OnTapCancel( GameObject button )
	{
		Destroy( m_HuntSelect );
		Unlock();
	}

	void OnTapField( GameObject button )
	{
		OnField( m_HuntFields[CloseHuntSelect( button )] );
	}

	void OnTapCourse( GameObject button )
	{
		// Course lists only come from OnField, which puts its single field at index 0.
		OnCourse( m_HuntFields[0], m_HuntCourses[CloseHuntSelect( button )] );
	}

	// フィールドが決まった: チケットのコースがあれば通常と選ばせる (値段はコースの入場の値段)
	private void OnField( HuntStageInfo field )
	{
		ServerDefine special = field.GetSpecialCourseTypeInEvent( GameMng.Inst.PlayerInfo.Value.Coin );
		// Course 0 is the normal course. The tutorial, no special course or an invalid one go
		// straight to it without a list.
		if( !TutorialMng.Inst.IsEnd || special == ServerDefine.PLAYER_INVALID_ID || !field.IsValidCourseType( special ) )
		{
			OnCourse( field, (ServerDefine)0 );
			return;
		}
		m_HuntFields = new List<HuntStageInfo> { field };
		// Button 0 is the normal course and button 1 the special one, matching this array's order.
		m_HuntCourses = new ServerDefine[] { (ServerDefine)0, special };
		OpenHuntSelect( "Button_Course", new string[] { Localization.Localize( "HUNT_COURSE_NORMAL" ),
			Localization.Localize( "HUNT_COURSE_" + (int)special ) + " " + field.GetPrice( special ) }, "OnTapCourse" );
	}

	// コースが決まった: チケット(通常はハントチケット、コースは入場アイテム)が足りない・回数を超えたコースは
	// HUNT_START を送らずに断る (値段を見せる)
	private void OnCourse( HuntStageInfo field, ServerDefine course )
	{
		ItemInfo ticket = field.AdmissionItem;
		// The normal course needs at least one hunt ticket. Other courses need play count left
		// and, for admission fields, enough of the admission item; owning 1 when Item_Count is 2
		// counts as lacking.
		bool lack = ( course == (ServerDefine)0 ) ? GameMng.Inst.PlayerInfo.Value.HuntTicket <= 0 : ( !field.IsPlayCountOK( course )
			|| ( field.isAdmission && GameMng.Inst.PlayerInfo.Value.Item.GetCnt( ticket.TemplateID ) < ticket.Item_Count ) );
		if( lack )
		{
			Dialog_SystemOk dialog = Dialog_SystemOk.Open( Localization.Localize( "HUNT_COURSE_NO_TICKET" ) + " " + field.GetPrice( course ), false );
			dialog.DidOk += () => {
				dialog.Dispose();
				// The lock is released only when the dialog is closed.
				Unlock();
			};
			return;
		}
		int huntId = field.HuntID;
		// HuntInfo is reset before the course is set, so nothing from an earlier hunt carries
		// over.
		GameMng.Inst.HuntInfo.Init();
		GameMng.Inst.HuntInfo.SetCourse( course );
		// 最初のハントはチュートリアルの固定ハント: HUNT_START を送らず自分のカードで遊ぶ (段階は結果画面で進める)
		if( TutorialMng.Inst.IsRevision( TutorialDefine.ETutorialRivision.eOpening ) )
		{
			GameMng.Inst.HuntInfo.HuntStart( huntId );
			AppMng.Inst.SetNextScene( Define.EScene.eHunt );
			return;
		}
		GameMng.Inst.HuntInfo.RequestHuntStart( huntId, course, field.GetAddmissionItemIndex( course ), ( success, code ) => {
			if( !success )
			{
				// On failure the lock is freed so the player can try again.
				Unlock();
				return;
			}
			GameMng.Inst.HuntInfo.HuntStart( huntId );
			HRQuestCheck.Open();	// 実行中のハントクエスト(キャンペーン)を終了時に報告する
			AppMng.Inst.SetNextScene( Define.EScene.eHunt );
		} );
	}

	// プロローグ: ePrologue1～3 の会話を見せてアバター選択へ (eEndPrologue: そこの会話の後でチュートリアルが終わる)。
	// この段階の会話0は覚醒の締め(合成画面)なので1番から(EditDone と同じ)
	private System.Collections.IEnumerator Prologue()
	{
		EventStage stage = EventStage.Create( EVENT_STAGE, UIBase );
		TutorialMng.Inst.SetNextEvent();
		for( TutorialMng.Inst.Done(); TutorialMng.Inst.GetDone() < (int)TutorialDefine.ETutorialEvent.eEndPrologue; TutorialMng.Inst.Done() )
		{
			// When Open returns false, that event is skipped without waiting.
			if( stage.Open( TutorialMng.Inst.GetTutorialEventId(), EventStage.ECloseMode.eAuto ) )
			{
				while( stage.isOpen ) yield return null;
			}
			TutorialMng.Inst.SetNextEvent();
		}
		// アイコンの配置を取ってからキャラ選択へ (コロシアムからと同じ)
		ZALDENEXNetManager.SharedInstance.NetAPI.Icon.RequestApiIconGetList( ( success ) => {
			// On failure, unlocking lets the player tap hunt again to retry.
			if( success ) AppMng.Inst.SetNextScene( Define.EScene.eCharSelect );
			else Unlock();
		} );
	}

	private void OnColosseum()
	{
		if( Lock() ) SceneColosseum.GoToColosseum();
	}

	// 酒場: クエストボードを開く
	private void OnBar()
	{
		// The board opens over home without taking the lock.
		UIQuestBoard.Open();
	}

	private void OnDeadman()
	{
		if( Lock() ) AppMng.Inst.SetNextScene( Define.EScene.eZombieSelect );
	}

	private void OnCampaign()
	{
		if( Lock() ) AppMng.Inst.SetNextScene( Define.EScene.eCampaign );
	}

	private void OnAccess()
	{
		if( Lock() ) AppMng.Inst.SetNextScene( Define.EScene.eAzito );
	}
}
