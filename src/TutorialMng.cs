/*
 * Central tutorial state, reached through GameMng.Inst. Progress is kept twice. The player's
 * TutorialCount is the server revision, and TutorialStep is a local ETutorialEvent index that
 * EditDone derives from that revision and Done advances. UpdateFrom rebuilds the step when player
 * data arrives. The Request methods ask the server to raise the revision and retry through the
 * app's connect-retry prompt.
 */
using UnityEngine;

public class TutorialMng
{
	public static TutorialMng Inst{ get{ return GameMng.Inst.TutorialMng; } }

	public	int					TutorialStep{ get; private set; }

	public	HomeTutorialMng		Home{ get; private set; }
	public	HuntTutorialMng		Hunt{ get; private set; }
	public	ColosseumTutorialMng Colosseum{ get; private set; }
	public	MergeTutorialMng	Merge{ get; private set; }
	public	MissionTutorialMng	Mission{ get; private set; }

	private	int					m_EventCount;
	public bool					IsEnd{ get{ return !IsExec(); } }

	public void Init()
	{
		// Each call replaces every sub-manager; the new MissionTutorialMng starts at its boot
		// defaults.
		Home = new HomeTutorialMng();
		Hunt = new HuntTutorialMng();
		Colosseum = new ColosseumTutorialMng();
		Merge = new MergeTutorialMng();
		Mission = new MissionTutorialMng();
	}

	public void Dispose()
	{
		Home = null;
		Hunt = null;
		Colosseum = null;
		Merge = null;
		Mission = null;
	}

	public bool IsExec()
	{
		// サーバー側のフラグが立っていたら終了
		if( Inst.IsDone( TutorialDefine.ETutorialRivision.eEndTutorial ) ) return false;
		
		// サーバー側が読み込めていない場合を考慮していつでもスキップできるようローカルフラグも参照
		return !GameMng.Inst.PlayerInfo.IsTutorialEnd;
	}

	public void TutorialValidButton()
	{
		if( IsEnd ) return;		// チュートリアル終了後は何もしない

		// Only buttons on active objects are found, so buttons created or activated afterwards
		// keep their own state.
		UIButton[] list = UnityEngine.Object.FindObjectsOfType(typeof(UIButton)) as UIButton[];
		foreach( var elem in list )
		{
			elem.isEnabled = true;
		}
	}

	public void TutorialInvalidButton( string btnName = "" )
	{
		if( IsEnd ) return;		// チュートリアル終了後は何もしない

		UIButton[] list = UnityEngine.Object.FindObjectsOfType(typeof(UIButton)) as UIButton[];
		foreach( var elem in list )
		{
			// Every button whose object name differs from btnName is disabled; the matching one is
			// left as it was, not enabled.
			if( elem.gameObject.name != btnName ) elem.isEnabled = false;
		}
	}

	public bool IsRevision( TutorialDefine.ETutorialRivision rev )
	{
		return GameMng.Inst.PlayerInfo.TutorialCount == (int)rev;
	}

	public TutorialDefine.ETutorialRivision GetRevision()
	{
		return (TutorialDefine.ETutorialRivision)GameMng.Inst.PlayerInfo.TutorialCount;
	}

	/// <summary>
	/// Maps the current revision to the first event of the next phase and brings the mission and
	/// colosseum managers in line. Example: TutorialCount 6 (eDungeonClear) gives eInColiseum. The
	/// mission becomes eComp if a cleared mission quest exists, else eLastRoom. Because 6 is below
	/// eQuestComplete, the mission is not forced to eEnd.
	/// </summary>
	public TutorialDefine.ETutorialEvent EditDone()
	{
		TutorialDefine.ETutorialRivision rev = GetRevision();
		TutorialDefine.ETutorialEvent step = TutorialDefine.ETutorialEvent.eMax;
		switch( rev )
		{
		case TutorialDefine.ETutorialRivision.eOpening:
			step = TutorialDefine.ETutorialEvent.eOpening1;
			break;
		case TutorialDefine.ETutorialRivision.eHunt1Complete:
			step = TutorialDefine.ETutorialEvent.Hunt2Prologue;
			break;
		case TutorialDefine.ETutorialRivision.eHunt2Complete:
			step = TutorialDefine.ETutorialEvent.eBeforeFieldDeck;
			break;
		case TutorialDefine.ETutorialRivision.eDeckFieldComplete:
			step = TutorialDefine.ETutorialEvent.eCardbattle;
			break;
		case TutorialDefine.ETutorialRivision.eVsOliverComplete:
			step = TutorialDefine.ETutorialEvent.eBeforeMission;
			break;
		case TutorialDefine.ETutorialRivision.eRecieveQuestComplete:
			step = TutorialDefine.ETutorialEvent.eStartMission;
			Mission.SetMissionState( MissionTutorialMng.MissionState.eStart );
			break;
		case TutorialDefine.ETutorialRivision.eDungeonClear:
			step = TutorialDefine.ETutorialEvent.eInColiseum;
			if( QuestInfoMng.Inst.IsExistClearMissionQuest() )
			{
				Mission.SetMissionState( MissionTutorialMng.MissionState.eComp );
			}
			else
			{
				Mission.SetMissionState( MissionTutorialMng.MissionState.eLastRoom );
			}
			break;
		case TutorialDefine.ETutorialRivision.eQuestComplete:
			step = TutorialDefine.ETutorialEvent.eInColiseum;
			break;
		case TutorialDefine.ETutorialRivision.eDeckAreanaComplete:
			step = TutorialDefine.ETutorialEvent.eSelectColiseum;
			break;
		case TutorialDefine.ETutorialRivision.eAreanaComplete:
			// When reached through UpdateFrom, this 1 is set back to 0 right afterwards.
			m_EventCount = 1;
			step = TutorialDefine.ETutorialEvent.eBeforeMerge;
			break;
		case TutorialDefine.ETutorialRivision.eMergeComplete:
			step = TutorialDefine.ETutorialEvent.eBeforeCocktail;
			break;
		case TutorialDefine.ETutorialRivision.eBoostComplete:
			m_EventCount = 1;
			step = TutorialDefine.ETutorialEvent.eBeforePrologue;
			break;
		case TutorialDefine.ETutorialRivision.eEndTutorial:
		case TutorialDefine.ETutorialRivision.eMax:
		default:
			step = TutorialDefine.ETutorialEvent.eMax;
			break;
		}

		// Applied after the switch: every later revision also marks the mission ended, and from
		// eAreanaComplete on, the colosseum battles. SetMissionState ignores both once IsEnd
		// holds.
		if( rev >= TutorialDefine.ETutorialRivision.eQuestComplete )
		{
			Mission.SetMissionState( MissionTutorialMng.MissionState.eEnd );
		}
		if( rev >= TutorialDefine.ETutorialRivision.eAreanaComplete )
		{
			Colosseum.SetBattleEnd();
		}

		TutorialStep = (int)step;
		return step;
	}

	public void Done()
	{
		if( TutorialStep >= (int)TutorialDefine.ETutorialEvent.eMax ) return;	// 最後のイベントが完了した後は無視する
		
		TutorialStep++;
	}

	public void SetNextEvent()
	{
		// Raises the lowest hex digit of the next GetTutorialEventId result.
		m_EventCount++;
	}

	/// <summary>
	/// チュートリアルイベントIDの取得
	/// </summary>
	public int GetTutorialEventId( uint revision = 0 )
	{
		// Packs the terms into hex digits. With revision 1, TutorialCount 3 and m_EventCount 2,
		// the ID is 0xE000 + 0x100 + 0x30 + 2 = 0xE132. Each term keeps its own digit only while
		// below 16; a larger value carries into the digit above.
		int eventID = 0xE000 +
						((int)revision << 8) +
						(GameMng.Inst.PlayerInfo.TutorialCount << 4) +
						m_EventCount;
		return eventID;
	}

	// 指定イベントが終了しているかチェック
	public bool IsDone( TutorialDefine.ETutorialEvent tutorialEvent )
	{
		// Exclusive test: with TutorialStep 11 (eStartMission), eBeforeMission is done but
		// eStartMission is not.
		return (int)tutorialEvent < TutorialStep;
	}

	// 指定イベントが完了しているかチェック(チュートリアル終了したらスキップ)
	public bool IsFinished( TutorialDefine.ETutorialEvent tutorialEvent )
	{
		// After the tutorial ends, every event reports finished whatever TutorialStep holds.
		if( Inst.IsEnd ) return true;
		return IsDone( tutorialEvent );
	}

	// 指定リビジョンが完了しているかチェック
	public bool IsDone( TutorialDefine.ETutorialRivision revision )
	{
		// Inclusive, unlike the event overload: a revision equal to TutorialCount already counts
		// as done.
		return (int)revision <= GameMng.Inst.PlayerInfo.TutorialCount;
	}
	
// 完了したチュートリアルイベントのステップを取得
	public int GetDone()
	{
		return TutorialStep;
	}

	public int CalcHexEventID( int step )
	{
		// Reads the decimal digits as hexadecimal: 12 becomes "12", which parses as 0x12 = 18.
		return System.Convert.ToInt32( step.ToString(), 16 );
	}
	
	/// <summary>
	/// プレイヤー情報取得時チュートリアルのIVRを更新しデータを保存
	/// </summary>
	/// <param name="roc">Roc.</param>
	public void UpdateFrom( ZALDENEX.Net.RocPlayerTutorial roc )
	{
		// The counter starts from zero before EditDone may set it; the arena and boost cases then
		// reset it to 0.
		m_EventCount = 0;
	
		TutorialDefine.ETutorialEvent step = EditDone();

		switch ( GetRevision() ) {
		case TutorialDefine.ETutorialRivision.eAreanaComplete:
		case TutorialDefine.ETutorialRivision.eBoostComplete:
			m_EventCount = 0;
			break;
		}
	}

	/// <summary>
	/// チュートリアル完了設定
	/// </summary>
	public void RequestPlayerIncrementTutorial( System.Action didEnd )
	{
		// チュートリアル終了後は常にdidEndを呼ぶだけ
		if( IsEnd == true ) {
			didEnd();
			return;
		}
	
		// On failure the connect-retry prompt decides. On true, the whole method runs again and
		// rechecks IsEnd; on false, didEnd is never called.
		ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerIncrementTutorial( ( success ) => { 
			if( success == true ) {
				didEnd();
			} else {
				ZALDENEXApp.SharedInstance.ConnectRetryCheck(( success2 ) => { 
					if( success2 == true ) {
						RequestPlayerIncrementTutorial( didEnd );
					}
				});
			}
		});
	}

	public void RequestPlayerIncrementTutorial( TutorialDefine.ETutorialRivision border, System.Action didEnd )
	{
		// Skips the request when the player's revision has already reached border.
		if( IsDone( border ) )
		{
			didEnd();
			return;
		}
		RequestPlayerIncrementTutorial( didEnd );
	}

	// チュートリアルが終了している場合は成功判定できない
	public void RequestPlayerIncrementTutorial( TutorialDefine.ETutorialRivision border, System.Action<bool> didEnd )
	{
		if( IsDone( border ) )
		{
			didEnd( true );
			return;
		}

		// No retry here: the caller receives the raw success flag.
		ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerIncrementTutorial( ( success ) => { 
			if( didEnd != null ) didEnd( success );
		});
	}

	/*******************************
	* ログインキャンペーンの一部取得処理を含めた物
	********************************/
	public void RequestPlayerIncrementTutorialEx( System.Action didEnd )
	{
		// チュートリアル終了後
		if( IsEnd == true ) {
			didEnd();
			return;
		}
	
		System.Action requestCampaign = null;
		// Declared as null first so the lambda can call itself on retry. It runs only after the
		// increment succeeds. It then requests the campaign gain and, on success, the login bonus;
		// didEnd runs only when both succeed.
		requestCampaign = () => { 
			ZALDENEXNetManager.SharedInstance.NetAPI.Login.RequestLoginCampaignGain( ( successCmp, presentInfoCmp ) => {
				if( successCmp == true ) {
					LoginBonusGain ( ( successBonus ) => { 
						if( successBonus == true ) {
							didEnd();
						}
					});
				}
				else {
					ZALDENEXApp.SharedInstance.ConnectRetryCheck(( success2 ) => { 
						if( success2 == true ) {
							// On campaign failure the retry repeats the campaign and bonus
							// requests only; the increment is not sent again.
							requestCampaign();
						}
					});
				}
			});
		};
		RequestPlayerIncrementTutorial( requestCampaign );
	}

	public void Dump()
	{
		string str = string.Empty;
		str = "[TutorialMng] Cleared tutorial :";
	}

	/// <summary>
	/// ログインボーナス報酬の取得
	/// </summary>
	private void LoginBonusGain( System.Action<bool> didEnd )
	{
		// didEnd is only ever called with true. Each failure retries through the prompt, and a
		// declined retry leaves didEnd uncalled.
		ZALDENEXNetManager.SharedInstance.NetAPI.Login.RequestLoginBonusGain( ( success ) => {
			if( success ) {
				didEnd( true );
			} else {
				ZALDENEXApp.SharedInstance.ConnectRetryCheck(( success2 ) => { 
					if( success2 == true ) {
						LoginBonusGain( didEnd );
					}
				});
			}
		});
	}
}
