/*
 * Builds the rival list popup. Open instantiates the prefab and initializes it with either
 * tutorial data or a league's data. Init sets the title sprites and atlas, shows the battle-chain
 * counter, and fills the grid with one panel per rival. Each panel's DidEnter is forwarded to this
 * list's DidEnter, so a chosen rival reaches whoever subscribed. Dispose clears subscribers and
 * destroys the object.
 */
using UnityEngine;

public class UIColMatchingList : MCView, System.IDisposable
{
	/// <summary>
	/// The chain counter displays at most this value.
	/// </summary>
	private const int			CHAIN_COUNTER_STOP	= 999;		// 連戦ストップ数
	[SerializeField]
	private AtlasLoader _AtlasLoader = null;


	//--
	public event System.Action<ColosseumRivalInfo, System.Action<bool>>	DidEnter;

	//------------------------------------------------------------------------------
	//	開く
	//------------------------------------------------------------------------------
	public static UIColMatchingList Open( ColosseumLeagueInfo leagueInfo=null )
	{
		GameObject obj		= Instantiate( MCSceneAssets.Load("Colosseum/UIColRivalList") ) as GameObject;
		UIColMatchingList cs	= obj.GetComponent<UIColMatchingList>();
		// In the tutorial, leagueInfo is ignored and name index 0 with tutorial rivals is used.
		if(    !TutorialMng.Inst.IsEnd )
		{
			cs.Init();
		}
		else
		{
			cs.Init( leagueInfo );
		}
		return cs;
	}

	//------------------------------------------------------------------------------
	//	廃棄
	//------------------------------------------------------------------------------
	public void Dispose()
	{
		// Clearing DidEnter first means the panel forwarders find no handler if they fire during
		// destruction.
		DidEnter	= null;
		Destroy( gameObject );
	}

	//------------------------------------------------------------------------------
	//	初期化
	//------------------------------------------------------------------------------
	private void	Init()
	{
		InitInternalLabel( false );
		Transform trans			= transform.FindChild( "Anchor/Panel/Popup_MatuhingList" );
		
		UISprite titleSpr		= trans.FindChild("Rank_Label/coliseum_List_LankLow").gameObject.GetComponent<UISprite>();
		titleSpr.spriteName		= ColosseumDefine.GetTexName_TitleBar( 0 );

		titleSpr				= trans.FindChild("Rank_Label/Text_Lank_Low").gameObject.GetComponent<UISprite>();
		titleSpr.spriteName		= ColosseumDefine.GetTexName_TitleLeagueName( 0 );
		
		SetAtlasLoader( 0 );
		
		// The atlas name is AtlasFileName with the index appended as text, so index 0 appends "0".
		_AtlasLoader.Load( _AtlasLoader.AtlasFileName + "0", null );


		// ここで連戦数取得
		setChainLabel( TutorialMng.Inst.Colosseum.GetBattleCount() );

		CreateList();
	}

	private void	Init( ColosseumLeagueInfo info )
	{
		if( info == null )
		{
			// A null league falls back to the joined league, so this requires a joined league to
			// exist.
			info = GameMng.Inst.ColosseumMng.GetJoinLeagueInfo();
		}

		InitInternalLabel( false );
		Transform trans			= transform.FindChild( "Anchor/Panel/Popup_MatuhingList" );
		
		UISprite titleSpr		= trans.FindChild("Rank_Label/coliseum_List_LankLow").gameObject.GetComponent<UISprite>();
		titleSpr.spriteName		= ColosseumDefine.GetTexName_TitleBar( info.NameIndex );
		
		titleSpr				= trans.FindChild("Rank_Label/Text_Lank_Low").gameObject.GetComponent<UISprite>();
		titleSpr.spriteName		= ColosseumDefine.GetTexName_TitleLeagueName( info.NameIndex );
		
		SetAtlasLoader( info.NameIndex );
		
		_AtlasLoader.Load( _AtlasLoader.AtlasFileName + info.NameIndex, null );


		// ここで連戦数取得
		setChainLabel( info.EventChain );

		CreateList( info );
	}

	private void SetAtlasLoader( int nameIndex )
	{
		// The loader needs at least two widgets: index 0 takes the title bar sprite and index 1
		// the league name sprite.
		_AtlasLoader._Widgets[0]._SpriteName	= ColosseumDefine.GetTexName_TitleBar( nameIndex );
		_AtlasLoader._Widgets[1]._SpriteName	= ColosseumDefine.GetTexName_TitleLeagueName( nameIndex );
	}

	//--
	private void	setChainLabel( int chain )
	{
		// A chain of 0 or 1 hides the counter's parent. Values from 2 to 999 show as they are, and
		// 1500 shows as 999.
		if( chain > 1 )
		{
			if( chain > CHAIN_COUNTER_STOP )
			{
				chain	= CHAIN_COUNTER_STOP;
			}
			Labels["Label_Battle"].text	= chain.ToString();
		}
		else
		{
			Labels["Label_Battle"].transform.parent.gameObject.SetActive( false );
		}
	}

	//------------------------------------------------------------------------------
	//	リスト作成
	//------------------------------------------------------------------------------
	private void	CreateList()
	{
		System.GC.Collect(1);

		UIGrid grid = transform.GetComponentInChildren<UIGrid>();
		
		GameObject prefab = MCSceneAssets.Load("Colosseum/UIColRivalPanel") as GameObject;

		GameObject scenePrefab = MCSceneAssets.Load ("Colosseum/Tutorial_RivalPointFrame") as GameObject;

		GameObject	panel	= null;
		ColosseumTutorialRivalInfo	tutorialRivalInfo	= null;
		UIColRivalPnl				panelCom			= null;
		
		// The tutorial always builds five rivals from deck info indices 0 to 4, so
		// i_RivalBonusPoint needs at least five entries.
		for( int i=0; i<5; ++i )
		{
			ZALDENEX.Net.TutorialBattleDeck_list deckInfo	= TutorialMng.Inst.Colosseum.GetDeckInfo( i );
			tutorialRivalInfo	= new ColosseumTutorialRivalInfo( i, Localization.Localize(deckInfo.enemy_name), 0, deckInfo.enemy_chara_id, deckInfo.enemy_attack, TutorialDefine.i_RivalBonusPoint[i] );
			
			panel	= UnityEngine.Object.Instantiate( prefab ) as GameObject;
			// The index is formatted into the name, for example 3 becomes "r_00003".
			panel.name	= i.ToString("r_00000");
			panel.transform.parent		= grid.transform;
			panel.transform.localPosition	= Vector3.zero;
			panel.transform.localScale		= Vector3.one;
			
			panelCom	= panel.GetComponent<UIColRivalPnl>();
			panelCom.Init( tutorialRivalInfo );

			//チュートリアルの相手ボーナスポイント枠呼び出し
			if ( TutorialMng.Inst.Colosseum.GetBattleCount() == 0 )
			{
				// Before the first tutorial battle, a blinking frame is added under each panel's
				// Bonus child with its sprite initially disabled.
				GameObject sceneObj = UnityEngine.Object.Instantiate (scenePrefab) as GameObject;
				ParentChild.MakeParentChild ( panel.transform.FindChild("Bonus").gameObject,sceneObj );
				sceneObj.AddComponent<BlinkAnim>();
				sceneObj.GetComponent<UISprite>().enabled = false;
			}

			SetPanelDelegate( panelCom );
		}

		// Repositions once after all panels are parented to the grid.
		grid.Reposition();
	}

	private void	CreateList( ColosseumLeagueInfo info )
	{
		System.GC.Collect(1);
		
		UIGrid grid = transform.GetComponentInChildren<UIGrid>();
		
		GameObject prefab = MCSceneAssets.Load("Colosseum/UIColRivalPanel") as GameObject;
		
		GameObject	panel	= null;
		ColosseumRivalInfo	rivalInfo	= null;
		UIColRivalPnl		panelCom	= null;
		
		int rivalNum	= GameMng.Inst.ColosseumMng.GetJoinLeagueRivalNum();
		for( int i=0; i<rivalNum; ++i )
		{
			rivalInfo	= GameMng.Inst.ColosseumMng.GetJoinLeagueRivalInfoByIdx(i);
			
			panel	= Instantiate( prefab ) as GameObject;
			// Real rivals are named from their SessionIndex, not from the loop index.
			panel.name	= rivalInfo.SessionIndex.ToString("r_00000");
			panel.transform.parent		= grid.transform;
			panel.transform.localPosition	= Vector3.zero;
			panel.transform.localScale		= Vector3.one;
			
			panelCom	= panel.GetComponent<UIColRivalPnl>();
			panelCom.Init( rivalInfo );
			
			SetPanelDelegate( panelCom );
		}
		
		grid.Reposition();
	}

	private void	SetPanelDelegate( UIColRivalPnl com )
	{
		com.DidEnter			+= delegate(ColosseumRivalInfo obj, System.Action<bool> didEnd)
		{
			// DidEnter is read when the panel fires, not when it is wired, so subscribers added
			// after creation still receive it.
			if( DidEnter != null )
			{
				DidEnter( obj, didEnd );
			}
		};
	}
}
