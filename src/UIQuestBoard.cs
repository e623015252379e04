/*
 * Opens the bar quest board, sends a read request, then shows the first unfinished mission quest
 * with the buttons its state allows. Every request goes through Send. It allows one request at a
 * time, hides the buttons meanwhile, and redraws the board on failure or when there is no success
 * step. Start passes a tutorial step into the mission scene, and a bonus lists rewards and may
 * play the level-up animation.
 */
using System.Collections.Generic;
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// 酒場(Bar)のクエストボード。ホームのフッターの Bar ボタンで開く。ミッションのクエストとその状態を出し、
/// 挑戦(ミッションへ)・続き・あきらめる・報酬の受け取りを送る。
/// </summary>
public class UIQuestBoard : MCView
{
	[SerializeField] private MUIDirectionLvup m_Lvup;	// レベルアップ演出
	private QuestInfo m_Quest;
	private bool m_isConnect;

	public static UIQuestBoard Open()
	{
		GameObject go = Instantiate( MCSceneAssets.Load( "Bar/UIQuestBoard" ) ) as GameObject;
		return go.GetComponent<UIQuestBoard>();
	}

	void Start()
	{
		InitInternalLabel();
		InitInternalButton();
		// Quest id 0 is sent for the first read; on success ReadNew decides whether a second read
		// is needed.
		Send( NetCommand.REQ_API_QUEST_READ, 0, ReadNew );
	}

	/// <summary>発生したばかりのクエストは出す前に既読にする</summary>
	private void ReadNew()
	{
		List<QuestInfo> list = QuestInfoMng.Inst.GetQuestListByType( QuestDefine.EType.eMission );
		// Only the first mission quest is checked. When it is still new, a read is sent with no
		// success step, so Send's redraw shows the board afterwards.
		if( list.Count > 0 && list[0].QuestState == QuestDefine.EState.eOccur )
		{
			Send( NetCommand.REQ_API_QUEST_READ, list[0].ID, null );
			return;
		}
		Disp();
	}

	/// <summary>完了していない最初のミッションクエスト(全て完了なら最初のもの)とその状態、状態で押せるボタンを出す</summary>
	private void Disp()
	{
		List<QuestInfo> list = QuestInfoMng.Inst.GetQuestListByType( QuestDefine.EType.eMission );
		m_Quest = list.Find( q => q.QuestState != QuestDefine.EState.eComplete );
		// Falls back to the first quest when all are complete; with no missions at all, the state
		// is idle and the title shows the none text.
		if( m_Quest == null && list.Count > 0 ) m_Quest = list[0];
		QuestDefine.EState state = m_Quest != null ? m_Quest.QuestState : QuestDefine.EState.eIdle;
		Labels["Label_Title"].text = m_Quest != null ? m_Quest.Title : Localization.Localize( "QUEST_NONE" );
		// The key is the enum name without its first letter, upper-cased; e.g. eExec gives
		// QUEST_STATE_EXEC.
		Labels["Label_State"].text = Localization.Localize( "QUEST_STATE_" + state.ToString().Substring( 1 ).ToUpper() );
		Buttons["Button_Start"].gameObject.SetActive( state == QuestDefine.EState.eOccur || state == QuestDefine.EState.eCheck
			|| state == QuestDefine.EState.eExec || state == QuestDefine.EState.eComplete );
		Buttons["Button_GiveUp"].gameObject.SetActive( state == QuestDefine.EState.eExec );
		Buttons["Button_Bonus"].gameObject.SetActive( state == QuestDefine.EState.eClear );
	}

	private void Send( NetCommand cmd, int questId, System.Action didSuccess )
	{
		// A call made while a request is pending is dropped without any callback.
		if( m_isConnect ) return;
		m_isConnect = true;
		// 通信中はボタンを出さない
		Buttons["Button_Start"].gameObject.SetActive( false );
		Buttons["Button_GiveUp"].gameObject.SetActive( false );
		Buttons["Button_Bonus"].gameObject.SetActive( false );
		ReqApiBase req = cmd.ToRequest();
		// The field is found by name through reflection, so each request type passed in needs a
		// public quest_template_id field.
		req.GetType().GetField( "quest_template_id" ).SetValue( req, questId );
		ZALDENEXNetAPI.Send( req, success => {
			// The flag is cleared before the destroyed check, so it is reset even when the board
			// is gone.
			m_isConnect = false;
			if( this == null ) return;
			if( success && didSuccess != null )
			{
				didSuccess();
				return;
			}
			Disp();
		} );
	}

	/// <summary>挑戦(受注中なら続き): ミッションへ</summary>
	void OnStart()
	{
		if( m_Quest == null ) return;
		// チュートリアルではクエスト受注で1段階進めてからミッションへ(済んでいれば送らない)
		System.Action enter = () => TutorialMng.Inst.RequestPlayerIncrementTutorial( TutorialDefine.ETutorialRivision.eRecieveQuestComplete, () => {
			GameMng.Inst.MissionInfo.QuestInfo = QuestInfoMng.Inst.GetQuestInfo( m_Quest.ID );
			AppMng.Inst.SetNextScene( Define.EScene.eMission );
			Destroy( gameObject );
		} );
		// An accepted quest enters at once; otherwise a start request is sent and entry happens on
		// its success.
		if( m_Quest.QuestState == QuestDefine.EState.eExec )
		{
			enter();
			return;
		}
		Send( NetCommand.REQ_API_QUEST_START, m_Quest.ID, enter );
	}

	/// <summary>あきらめる(ミッションの中からならホームへ戻る)</summary>
	void OnGiveUp()
	{
		if( m_Quest != null ) Send( NetCommand.REQ_API_QUEST_GIVEUP, m_Quest.ID, () => {
			Disp();
			if( AppMng.Inst.NowScene == Define.EScene.eMission ) AppMng.Inst.SetNextScene( Define.EScene.eHome );
		} );
	}

	void OnBonus()
	{
		if( m_Quest == null ) return;
		// The old level is held before the request so DispBonus can tell afterwards whether the
		// reward raised it.
		GameMng.Inst.PlayerInfo.HoldOldLevel();
		// チュートリアルでは報酬の受け取りでクエスト完了の段階へ
		Send( NetCommand.REQ_API_QUEST_GAIN_BONUS, m_Quest.ID, () => TutorialMng.Inst.RequestPlayerIncrementTutorial( TutorialDefine.ETutorialRivision.eQuestComplete, DispBonus ) );
	}

	/// <summary>受け取った報酬を出し、閉じたらレベルが上がっていればレベルアップ演出</summary>
	private void DispBonus()
	{
		Disp();
		string text = "";
		foreach( RocPresentInfo bonus in ( (RocQuestGainBonus)ZALDENEXNetManager.SharedInstance.NetCaches[ServerClassCode.RocQuestGainBonus] ).BonusList )
		{
			// Each reward line is the present's name followed by x and Value2.
			text += PresentName.GetName( bonus.Value0, bonus.Value1 ) + " x" + bonus.Value2 + "\n";
		}
		Dialog_SystemOk dialog = Dialog_SystemOk.Open( text, false );
		dialog.DidOk += () => {
			dialog.Dispose();
			PlayerInfo player = GameMng.Inst.PlayerInfo;
			if( !player.DoesLevelUp() ) return;
			m_Lvup.Set( player.GetOldLvState(), player.GetPlayerLvState(), player.GetNeedExpForNextLevel() );
			m_Lvup.StartAnim();
			player.ClearOldLevel();
		};
	}

	void OnClose()
	{
		Destroy( gameObject );
	}
}
