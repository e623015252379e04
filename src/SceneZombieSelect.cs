/*
 * Loads the card hub UI, sends mode button presses to other scenes, and opens the equipment list
 * as an overlay on this scene. Start also refreshes the coin shop data after the UI exists. The
 * equipment list's level-up and dispose buttons are pointed at this object. m_GearList being set
 * means the overlay is open, and PressReturnBtn uses that to choose between closing it and going
 * home.
 */
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// デッドマン(カード)のハブ画面。モードボタンで合成・売却・吸収(合成画面へ)、デッキ編成、図鑑へ
/// 移り、装備はこの画面の上に装備一覧を開く。戻るでホームへ。
/// </summary>
public class SceneZombieSelect : SceneBase
{
	private App.ZombieSelectUIMng	m_UIMng;

	private UIEquipListController m_GearList;

	// 画面(モードボタン・カード枚数)を作り、カード枠の購入数(コインショップ)を取り直す
	private void Start()
	{
		UIBase = Object.Instantiate( MCSceneAssets.Load( "ZombieSelect/UI_ZombieSelect" ) ) as GameObject;
		m_UIMng = UIBase.GetComponent<App.ZombieSelectUIMng>();
		m_UIMng.Init( this );
		NetCommand.REQ_API_COIN_GET_COIN_SHOP_LIST.ToRequest().ConnectToServer( ( NetResponse res ) =>
		{
			if( !res.IsError )
			{
				// Shop data is updated only on a response without error, and errors are ignored.
				GameMng.Inst.PlayerInfo.Shop.UpdateFrom( res.Find( ServerClassCode.RocCoinShopList ) as RocCoinShopList );
			}
		} );
	}

	public void PressStageBtn( int idx )
	{
		// The button index is cast straight to EMode, so button order must match the enum values.
		ZombieMergeDefine.EMode mode = (ZombieMergeDefine.EMode)idx;
		switch( mode )
		{
		case ZombieMergeDefine.EMode.eDeck:
			AppMng.Inst.SetNextScene( Define.EScene.eDeckEdit );
			break;
		case ZombieMergeDefine.EMode.eGear:
			OpenGearList();
			break;
		case ZombieMergeDefine.EMode.eZukan:
			// 図鑑の情報を取り直してから移る
			m_UIMng.DisableBtn();
			App.SceneZukan.GoToZukan( ( bool success ) =>
			{
				if( success )	AppMng.Inst.SetNextScene( Define.EScene.eZukan );
				else			m_UIMng.EnableBtn();
			} );
			break;
		default:
			// The merge scene reads this mode in its Start, and eReturn marks its top screen.
			GameMng.Inst.ZombieMergeInfo.Init( mode, ZombieMergeDefine.ESubMode.eReturn );
			AppMng.Inst.SetNextScene( Define.EScene.eZombieMergeEmpower );
			break;
		}
	}

	// 装備一覧(表示・合成・破棄): 装備の情報を取り直してから開く
	private void OpenGearList()
	{
		m_UIMng.DisableBtn();
		GameMng.Inst.PlayerInfo.Equip.ReqEquipGetList( ( bool success ) =>
		{
			if( success )	ShowGearList();
			else			m_UIMng.EnableBtn();
		} );
	}

	private void ShowGearList()
	{
		GameObject go = Object.Instantiate( MCSceneAssets.Load( "Equip/UIEquipList" ) ) as GameObject;
		m_GearList = go.GetComponentInChildren<UIEquipListController>();
		m_GearList.Init();
		// 合成・破棄のボタンはこの画面が受ける
		go.transform.Find( "Button_LevelUp" ).GetComponent<UIButtonMessage>().target = gameObject;
		go.transform.Find( "Button_Dispose" ).GetComponent<UIButtonMessage>().target = gameObject;
		UIInfobar.SharedInstance.SetInformation( "RECENT_FIX_MESSAGE_042", true );
	}

	// 合成: 最初に選んだ装備に、残りの選んだ装備を素材として合わせる
	private void GearLevelUp()
	{
		EquipInfo[] selects = m_GearList.GetSelectedEquips();
		// Needs a base and at least one material. For example, three selections give base
		// selects[0] and materials selects[1] and selects[2].
		if( selects.Length < 2 )
		{
			return;
		}
		int[] materials = new int[selects.Length - 1];
		for( int i = 1; i < selects.Length; ++i )
		{
			materials[i - 1] = selects[i].EquipIndex;
		}
		GameMng.Inst.PlayerInfo.Equip.ReqEquipLevelUp( new EquipInfo.MixingReqInfo( selects[0].EquipIndex, materials ), ( bool success ) => m_GearList.UpdateEquipInfo() );
	}

	// 破棄: 選んだ装備を捨てる
	private void GearDispose()
	{
		GameMng.Inst.PlayerInfo.Equip.RequestRemove( m_GearList.GetSelectedEquips(), ( bool success ) => m_GearList.UpdateEquipInfo() );
	}

	// 戻る(インフォバー): 装備一覧を閉じる、またはホームへ
	private void PressReturnBtn()
	{
		// A non-null list means the overlay is open, so return closes it instead of leaving.
		if( m_GearList != null )
		{
			// お気に入りの切り替えをサーバーへ送ってから閉じる
			GameMng.Inst.PlayerInfo.Equip.ReqFavorite( ( bool success ) =>
			{
				// The list is destroyed whatever the favorite request returns.
				Object.Destroy( m_GearList.transform.root.gameObject );
				m_GearList = null;
				m_UIMng.EnableBtn();
				UIInfobar.SharedInstance.SetInformation( "RECENT_FIX_MESSAGE_005", true );
			} );
			return;
		}
		AppMng.Inst.SetNextScene( Define.EScene.eHome );
	}
}
