/*
 * Hunt result screen. Start reads the gained cards and counts from HuntInfo and fills the labels.
 * It wires the OK and share buttons, then triggers the manual fade-in. OK and share each act once,
 * and share is refused after OK. OnOk chooses between the tutorial step, a campaign quest notice
 * and a plain return home.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ハントの結果画面 (eHuntResult)。ハントが HuntInfo に預けた獲得カード (取れなかった時はおまけカード 1 枚) の
/// 枚数・新種の数・カード名とフィーバーゲージ(ハント前→後)を出し、OK でホームへ戻る。シェアで獲得カードの1枚目をフレンドにも分ける。
/// </summary>
public class SceneHuntResult : SceneBase
{
	[SerializeField] private UILabel	m_CardNum = null;		// 獲得枚数
	[SerializeField] private UILabel	m_NewNum = null;		// 新しく図鑑に載った数
	[SerializeField] private UILabel	m_CardNames = null;		// 獲得カード名 (1行1枚)
	[SerializeField] private GameObject	m_BtnOk = null;
	[SerializeField] private GameObject	m_BtnShare = null;
	[SerializeField] private UILabel	m_ShareName = null;		// 分けたフレンドの名前
	[SerializeField] private UILabel	m_Fever = null;			// フィーバーゲージ (ハント前→後、満タンでフィーバー開始)
	private bool		m_isOk;		// OK は一度だけ
	private bool		m_isShare;	// シェアも一度だけ

	void Start()
	{
		ArrayList list = GameMng.Inst.HuntInfo.GetGainHuntCardInfoList();
		string names = string.Empty;
		for( int i = 0; list != null && i < list.Count; i++ )
		{
			names += LocalizeName.CardName( ( (HuntCardGetInfo)list[i] ).HuntCardInfo.BaseCardID ) + "\n";
		}
		// A null list counts as zero cards.
		m_CardNum.text = ( list != null ) ? list.Count.ToString() : "0";
		m_NewNum.text = GameMng.Inst.HuntInfo.NewCardNum.ToString();
		// This removes the newline the loop leaves after the last name.
		m_CardNames.text = names.TrimEnd( '\n' );
		m_Fever.text = FeverText( GameMng.Inst.HuntInfo );
		UtilBtn.AttachBtnMes( m_BtnOk, gameObject, "OnOk" );
		UtilBtn.AttachBtnMes( m_BtnShare, gameObject, "OnShare" );
		AppMng.Inst.ManualFadeInAndLoadingS();
	}

	// フィーバーゲージのハント前と後 (レベルと進み具合)。満タンになってフィーバーが始まった(状態 2)ならその旨
	private static string FeverText( HuntInfo hunt )
	{
		HuntStageInfo stage = hunt.StartHuntInfo;
		// No start stage, a negative before-gauge or an invalid fever leaves the label empty.
		if( stage == null || hunt.HuntEndHuntfeverGaugeBefore < 0 || !stage.Fever.isValid ) return string.Empty;
		int levelBefore = 0, levelAfter = 0;
		bool fillBefore = false, fillAfter = false;
		float before = stage.Fever.GetProgressDirectlyWithLevel( hunt.HuntEndHuntfeverGaugeBefore, ref levelBefore, ref fillBefore );
		float after = stage.Fever.GetProgressDirectlyWithLevel( hunt.HuntEndHuntfeverGaugeAfter, ref levelAfter, ref fillAfter );
		// Example: a before-gauge at Lv1 40% and an after-gauge at Lv2 10% show "Lv1 40% -> Lv2
		// 10%".
		return Localization.Localize( "HUNT_FEVER" ) + " Lv" + levelBefore + " " + (int)( before * 100f ) + "% -> Lv" + levelAfter + " " + (int)( after * 100f ) + "%"
			+ ( hunt.HuntEndHuntfeverStatus == 2 ? " " + Localization.Localize( "HUNT_FEVER_START" ) : string.Empty );
	}

	// 獲得カードの1枚目を最初のフレンドに分ける
	private void OnShare()
	{
		ArrayList list = GameMng.Inst.HuntInfo.GetGainHuntCardInfoList();
		if( m_isOk || m_isShare || list == null || list.Count == 0 ) return;
		// Set before the requests, so a second tap while they run does nothing, even if the share
		// then fails.
		m_isShare = true;
		int index = ( (HuntCardGetInfo)list[0] ).HuntCardInfo.Index;
		GameMng.Inst.FriendMng.RequestAllFriendList( ( bool load ) => {
			FriendInfo[] friends = GameMng.Inst.FriendMng.GetFriendList();
			// With no friends nothing is shared, and the flag stays set.
			if( friends.Length == 0 ) return;
			GameMng.Inst.FriendMng.RequestFriendPresentHunt( friends[0].PlayerId, GameMng.Inst.HuntInfo.StartHuntTempleteID, index, ( bool success ) => {
				if( success ) m_ShareName.text = friends[0].PlayerName;
			} );
		} );
	}

	private void OnOk()
	{
		if( m_isOk ) return;
		m_isOk = true;
		// 最初の固定ハント(チュートリアル)の後はここで段階を進め、タイトルが飛ばしたログインキャンペーンとボーナスも受け取る
		if( TutorialMng.Inst.IsRevision( TutorialDefine.ETutorialRivision.eOpening ) )
		{
			TutorialMng.Inst.RequestPlayerIncrementTutorialEx( () => AppMng.Inst.SetNextScene( Define.EScene.eHome ) );
			return;
		}
		// キャンペーンのハントクエストを達成していれば知らせてから
		HRQuestCheck check = HRQuestCheck.Find();
		// Without a quest check, it goes straight home.
		if( check != null )
		{
			check.CompleteNotice( () => AppMng.Inst.SetNextScene( Define.EScene.eHome ) );
			return;
		}
		AppMng.Inst.SetNextScene( Define.EScene.eHome );
	}
}
