/*
 * Cocktail picker for presents, trade sends and trade requests. Open creates the view, and Init
 * stops its slide tween at the end position and loads the icon atlas. Once the atlas is ready,
 * CreateList builds one AJUICocktailPanel per tradeable cocktail. Send and present modes list
 * owned cocktails that still have some left after what is already registered; request mode lists
 * all tradeable cocktails. Picking a panel opens a number window, and entering a number registers
 * the item in the present or trade data and fires DidEnter; an empty list shows an error and fires
 * DidEmpty instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class AJUICocktailList : MCView, IDisposable
{
	public event System.Action DidEnter;
	public System.Action DidEmpty;
	public enum EMode
	{
		ePresent,
		eSend,
		eRequest,
	}

	private ItemIconAtlas m_Atlas;

	public static AJUICocktailList Open( EMode mode )
	{
		GameObject gobj = Instantiate( MCSceneAssets.Load( "Azito/Cocktail/UICocktailList" ) ) as GameObject;
		var list = gobj.AddComponent<AJUICocktailList>();
		list.Init( mode );
		return list;
	}

	public virtual void Dispose()
	{
		m_Atlas.Dispose();
		DidEnter = null;
		DidEmpty = null;
		Destroy( gameObject );
	}

	private EMode m_ListMode;
	public void Init( EMode mode )
	{
		m_ListMode = mode;
		m_Atlas = new ItemIconAtlas();
		m_Atlas.Init( () =>
			{
				CreateList();
			} );

		// トゥイーンを終了位置で止める
		var pos = GetComponentInChildren<TweenPosition>();
		// Setting from equal to to and then resetting puts the object at the end position right
		// away.
		pos.from = pos.to;
		pos.Reset();
		pos.enabled = false;
	}

	private void CreateList()
	{

		var grid = GetComponentInChildren<UIGrid>();

		for ( int i = 0 ; i < grid.transform.childCount ; ++i )
		{
			GameObject.Destroy( grid.transform.GetChild( i ).gameObject );
		}



		var panel = MCSceneAssets.Load( "Azito/Cocktail/CocktailPanelB" ) as GameObject;
		if ( panel == null )
		{
			return;
		}
		// Send and present modes show only what the player can still give; request mode shows
		// every tradeable cocktail, whatever the player owns.
		if ( m_ListMode == EMode.ePresent || m_ListMode == EMode.eSend )
		{

			var cocktail = GameMng.Inst.PlayerInfo.Value.Item.Cocktail;

			CocktailInfo info = null;
			for ( int i = 0 ; i < cocktail.GetCocktailNum() ; ++i )
			{
				info = cocktail.GetCocktail( i );

				if ( info.isDisableTrade ) continue;

				// Skips cocktails whose owned count minus the amount already registered is zero or
				// less.
				if ( GetCocktailCount( info.TemplateID ) <= 0 )
				{
					continue;
				}
				GameObject obj = GameObject.Instantiate( panel ) as GameObject;
				obj.transform.parent = grid.transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
				SetPanelParam( obj, info );
			}
		}
		else
		{
			CocktailInfo[] cocktails = CocktailInfo.CreateCocktailList();

			for ( int i = 0 ; i < cocktails.Length ; ++i )
			{
				if ( cocktails[i].isDisableTrade ) continue;
				GameObject obj = GameObject.Instantiate( panel ) as GameObject;
				obj.transform.parent = grid.transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
				SetPanelParam( obj, cocktails[i] );
			}
		}

		grid.sorted = true;
		grid.Reposition();

		var panelComponent = GetComponentInChildren<UIDraggablePanel>();

		panelComponent.ResetPosition();

		// クリップ範囲のxを0にする
		var panelScreen = panelComponent.panel;
		panelScreen.clipRange = new Vector4( 0, panelScreen.clipRange.y, panelScreen.clipRange.z, panelScreen.clipRange.w );

		// ずらす
		var vec = new Vector3( 5, 0, 0 );
		for ( int i = 0 ; i < grid.transform.childCount ; ++i )
		{
			grid.transform.GetChild( i ).Translate( vec );
		}

		// コクテルがある場合は案内を表示、なければエラー表示
		if ( grid.transform.childCount > 0 )
		{
			Dialog_SystemOk wnd = Dialog_SystemOk.Open( m_ListMode == EMode.ePresent ? "SYSTEMPOP_ACCESS_TRADE_31" : "SYSTEMPOP_ACCESS_TRADE_32", true, true, true );
			wnd.DidOk += () =>
			{
				wnd.Dispose();
				StartCoroutine( InitPSP2Cursor( grid ) );
			};
		}
		else
		{
			Dialog_SystemOk err = Dialog_SystemOk.Open( "SYSTEMPOP_ACCESS_TRADE_34", true, true, true );
			err.DidOk += () =>
			{
				if ( DidEmpty != null )
				{
					DidEmpty();
				}
				err.Dispose();
			};
		}
	}

	void SetPanelParam( GameObject obj, CocktailInfo info  )
	{
		AJUICocktailPanel panel = obj.AddComponent<AJUICocktailPanel>();
		// The last argument is true outside request mode, so the remaining count is shown only
		// when giving cocktails.
		panel.Init( info, GetCocktailCount( info.TemplateID ), m_Atlas, m_ListMode != EMode.eRequest );
		panel.DidEnter += () =>
			{
				// The number window is limited by GetRegisterRest, not by the count shown on the
				// panel.
				AJUIItemNumWnd itemNum = AJUIItemNumWnd.Open( info, GetRegisterRest( info.TemplateID ) );
				itemNum.DidEnter += () =>
				{
					if ( m_ListMode == EMode.ePresent )
					{
						GameMng.Inst.TradeMng.SendAttachmentMng.AddInfo( itemNum.Info );
					}
					else
					{
						// Send and request modes both go through AddTradeInfo.
						GameMng.Inst.TradeMng.AddTradeInfo( itemNum.Info );
					}

					Destroy( itemNum.gameObject );

					if ( DidEnter != null )
					{
						DidEnter();
					}

				};
			};
	}

	// 現在の所持数返す。
	private int GetCocktailCount( int templateId )
	{
		var cocktail = GameMng.Inst.PlayerInfo.Value.Item.Cocktail;
		int all = cocktail.GetCnt( templateId );

		// For example, 5 owned with 2 already in the present list shows 3. In request mode the
		// count is Trade_ItemNumMax minus the amount already requested, never below 0, and does
		// not depend on ownership.
		switch ( m_ListMode )
		{
			case EMode.ePresent:
				{
					if ( all <= 0 )
					{
						return 0;
					}
					return all - GameMng.Inst.TradeMng.SendAttachmentMng.GetItemNum( templateId );
				}
			case EMode.eSend:
				{
					if ( all <= 0 )
					{
						return 0;
					}
					return all - GameMng.Inst.TradeMng.GetActiveAttachment().GetItemNum( templateId );
				}
			case EMode.eRequest:
				{
					// No active attachment means nothing can be requested, so the count is 0.
					if ( GameMng.Inst.TradeMng.GetActiveAttachment() == null )
					{
						return 0;
					}
					return Mathf.Max( 0, AttachmentMng.Trade_ItemNumMax - GameMng.Inst.TradeMng.GetActiveAttachment().GetItemNum( templateId ) );
				}
			default:
				return 0;
		}
	}

	// 現在の送信可能数を返す
	private int GetRegisterRest( int templateId )
	{
		var cocktail = GameMng.Inst.PlayerInfo.Value.Item.Cocktail;
		int all = cocktail.GetCnt( templateId );

		switch ( m_ListMode )
		{
			case EMode.ePresent:
				{
					if ( all <= 0 )
					{
						return 0;
					}
					all = all - GameMng.Inst.TradeMng.SendAttachmentMng.GetItemNum( templateId );
					// Takes the smaller of what is left in stock and what may still be registered,
					// floored at 0: 5 owned, 2 registered and 1 registrable left gives min(3, 1) =
					// 1.
					return Mathf.Max( 0, Mathf.Min( all, GameMng.Inst.TradeMng.SendAttachmentMng.GetRestItemRegisterNum( templateId ) ) );
				}
			case EMode.eSend:
				{
					if ( all <= 0 )
					{
						return 0;
					}
					all = all - GameMng.Inst.TradeMng.GetActiveAttachment().GetItemNum( templateId );
					return Mathf.Max( 0, Mathf.Min( all, GameMng.Inst.TradeMng.GetActiveAttachment().GetRestItemRegisterNum( templateId ) ) );
				}
			case EMode.eRequest:
				{
					if ( GameMng.Inst.TradeMng.GetActiveAttachment() == null )
					{
						return 0;
					}
					// Request mode is limited only by the registrable rest, not by ownership.
					return Mathf.Max( 0, GameMng.Inst.TradeMng.GetActiveAttachment().GetRestItemRegisterNum( templateId ) );
				}
			default:
				return 0;
		}
	}


	IEnumerator InitPSP2Cursor( UIGrid grid )
	{
		yield break;
	}
}
