/*
 * Runs one corridor square in steps. Init asks the event manager to process the room, or ends at
 * once for a square already done. eConnect then waits for an error or the cached result. eWait
 * holds until the enemy appear animation ends or a tap arrives, or until the message window is
 * closed and any character talk has ended. Disp picks what to show from the floor type and
 * normal-event type, and builds the window text from localized keys, treasure rewards and the
 * server's before/after value.
 */
using UnityEngine;
using ZALDENEX.Net;
using ZALDENEX.Common;

/// <summary>
/// 通路のマス(敵・宝箱・通常イベント)のイベント。踏んだらサーバーに進める要求を送り、敵なら戦闘へ、
/// 君主なら会話(EventStage)、それ以外は演出とシステムウインドウ(文言とサーバーの結果)を出してタップで閉じる。
/// </summary>
public class MEventNormal : MEventBase
{
	private enum EStep
	{
		eConnect,	// 結果待ち
		eWait,		// ウインドウ・会話の終わり待ち
		eEnd,
	}
	private EStep m_Step;
	private bool m_isBattle;
	private MUIWnd m_Wnd;
	private MUITextTreasure m_Treasure;
	private MUIEffectBurn m_Burn;

	public SceneMission Scene { get; private set; }

	public MEventNormal( MissionFloorArea area, SceneMission scene ) : base( area )
	{
		Scene = scene;
	}

	protected override void Init()
	{
		UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone );
		UIMng.Btn3DMng.SetEnable( false );
		UIMng.SetEnableFooter( false );
		// 済んだマス(戦闘から戻った時も)はそのまま歩く
		if( Floor.IsEventDone )
		{
			EventMng.ResetMissionBattle();
			isSuccess = true;
			// A done square counts as success, so the scene simply moves on; leftover battle state
			// is cleared first.
			SetFaseEnd();
			return;
		}
		EventMng.PushRoom();
		m_Step = EStep.eConnect;
	}

	protected override void UpdateEvent()
	{
		switch( m_Step )
		{
		case EStep.eConnect:
			if( EventMng.isError )
			{
				// On a failed request isSuccess stays false, so the manager calls MissionFailed
				// and the scene is sent RewardRoomThrough.
				SetFaseEnd();
			}
			else if( GameMng.Inst.MissionInfo.FloorMng.isRoCache )
			{
				Disp();
			}
			break;
		case EStep.eWait:
			// 敵は出現し終わるかタップで戦闘へ
			if( m_isBattle ? ( Scene.EffectMng.Dir3DMng.EnmAnimMng.isSceneJump || AppMng.Inst.InputMng.IsDown() )
				: ( m_Wnd == null && ( Floor.NormalEvent_Type != MissionFloorArea.ENormalEventType.eChara || UIMng.EventStage.IsClose() ) ) )
			{
				// Either condition only moves to eEnd; the default branch on the next frame ends
				// the phase.
				m_Step = EStep.eEnd;
			}
			break;
		default:
			SetFaseEnd();
			break;
		}
	}

	public override void MissionSuccess( SceneMission scene )
	{
		if( m_isBattle )
		{
			// A square with an enemy jumps to battle with an empty reward object.
			scene.SendMessage( "RewardJumpSceneBattle", new SceneMission.MissionReward() );
			return;
		}
		// 結果のマス(ショートカットなら飛んだ先)から続ける
		scene.SendMessage( Floor.IsEventDone ? "RewardRoomEventEnd" : "RewardEventUpdateEnd" );
	}

	public override void MissionFailed( SceneMission scene )
	{
		scene.SendMessage( "RewardRoomThrough" );
	}

	/// <summary>結果を出す</summary>
	private void Disp()
	{
		// Reaching the result counts as success, whatever is then shown.
		isSuccess = true;
		m_Step = EStep.eWait;
		RocMissionValue value = ZALDENEXNetManager.SharedInstance.NetCaches.LastResultBase.Find( ServerClassCode.RocMissionValue ) as RocMissionValue;
		// The key is the enum name without its first character, upper-cased. For example,
		// eTreasure gives MISSION_EVENTTYPE_TREASURE.
		string text = Localization.Localize( "MISSION_EVENTTYPE_" + ( Floor.Type == MissionFloorArea.EType.eNormalEvent ? Floor.NormalEvent_Type.ToString() : Floor.Type.ToString() ).Substring( 1 ).ToUpper() );
		switch( Floor.Type )
		{
		case MissionFloorArea.EType.eEnemy:
			// 部屋の戦闘と同じく遭遇を見せてから戦闘へ
			m_isBattle = true;
			// The floor's silhouette value is cast straight to the enemy type, so it must follow
			// the M3DEnemyDefine numbering.
			Scene.EffectMng.Dir3DMng.EnmAnimMng.PlayDoorEncount( (M3DEnemyDefine.EEnemyType)Floor.Enemy_EnemySilhouette );
			Scene.EffectMng.Dir3DMng.EnmAnimMng.SetEnablePlay();
			PlayEnemySe( (M3DEnemyDefine.EEnemyType)Floor.Enemy_EnemySilhouette );
			// Returns before any window is opened, so eWait ends on the animation or on a tap.
			return;
		case MissionFloorArea.EType.eTreasure:
			m_Treasure = MUITextTreasure.Open();
			text += TreasureText( Floor.Treasure_Reware1, Floor.Treasure_Reware1TemplateID, Floor.Treasure_Reware1Num )
				+ TreasureText( Floor.Treasure_Reware2, Floor.Treasure_Reware2TemplateID, Floor.Treasure_Reware2Num )
				+ TreasureText( Floor.Treasure_Reware3, Floor.Treasure_Reware3TemplateID, Floor.Treasure_Reware3Num )
				+ TreasureText( Floor.Treasure_Reware4, Floor.Treasure_Reware4TemplateID, Floor.Treasure_Reware4Num );
			// Treasure squares list their rewards instead of the server value line.
			value = null;
			break;
		}
		// The normal-event type is checked for every square that is not an enemy, treasure
		// included.
		switch( Floor.NormalEvent_Type )
		{
		case MissionFloorArea.ENormalEventType.eChara:
			UIMng.EventStage.Open( Floor.NormalEvent_Chara_EventID, EventStage.ECloseMode.eAuto, UILabel.Effect.None );
			// No window is opened, so eWait ends when the event stage closes.
			return;
		case MissionFloorArea.ENormalEventType.eBomb:
			m_Burn = MUIEffectBurn.Open();
			break;
		case MissionFloorArea.ENormalEventType.eHole:
			Scene.DirMng.ItemGet();
			break;
		case MissionFloorArea.ENormalEventType.eSensor:
			// Sensor squares add the floor's enemy ID on its own line.
			text += "\n" + Floor.GetEnemyId();
			break;
		}
		if( value != null )
		{
			// The change NewValue minus OldValue picks the text. For example, old 10 and new 13
			// add the key text for 3 followed by "10 > 13".
			text += "\n" + MEventDefine.RewardRubbleKey( value.MissionValuetype, value.NewValue - value.OldValue, (ulong)Floor.EventValue, false ) + " " + value.OldValue + " > " + value.NewValue;
		}
		m_Wnd = MUIWnd.Open( text );
		// Closing the window disposes it along with any treasure or burn overlay. Setting m_Wnd to
		// null is what lets eWait finish.
		m_Wnd.DidEnter = () => {
			m_Wnd.Dispose();
			m_Wnd = null;
			if( m_Treasure != null ) m_Treasure.Dispose();
			if( m_Burn != null ) m_Burn.Dispose();
		};
	}

	/// <summary>宝箱の報酬1件の文言(無ければ空)</summary>
	private static string TreasureText( QuestDefine.EReward type, int templateId, int num )
	{
		// An empty slot adds nothing, so fewer than four rewards leave no blank lines.
		if( type == QuestDefine.EReward.eNone ) return string.Empty;
		RocPresentEntry entry = new RocPresentEntry();
		entry.Type = (int)type;
		entry.TemplateId = templateId;
		entry.Value = num;
		// A present entry is built only to reuse the shared reward text; each line reads as the
		// reward text, then " x" and the count.
		return "\n" + MEventDefine.RewardTreasureText( new BattleReward( entry, false ) ) + " x" + num;
	}
}
