/*
 * Builds one row per drawable medal shop entry, sorted for display, and wires each row's exchange
 * button back to this object. Rows are named from their template ID, and that name is the only
 * link back to the entry. UpdateView finds rows by it, and BtnExchange parses it to know which
 * entry was pressed. An exchange checks the limit and the medal balance locally first, asks for
 * confirmation, then sends the consume request. The labels are refreshed from MedalMng when the
 * request returns.
 */
using System.Collections.Generic;
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// メダル交換所: lists the medal shop rows (Tm_medal_shop_list, draw_flag set, by view priority) with their
/// price in medals and the exchanges left, and trades medals for a row after a confirmation
/// (MEDAL_CONSUME). The back button returns to the colosseum.
/// </summary>
public class SceneMedalExchange : SceneBase
{
	private static readonly string ROW_PREFAB = "MedalExchange/UIMedalExchangeRow";
	private static readonly string ROW_NAME = "Item_";

	[SerializeField] private UILabel m_LabelMedal = null;	// 所持メダル
	[SerializeField] private UIGrid m_Grid = null;

	/// <summary>
	/// Holds only rows with draw_flag above zero, in display order. UpdateView and BtnExchange look
	/// entries up here.
	/// </summary>
	private List<Tm_medal_shop_list_list> m_Items = new List<Tm_medal_shop_list_list>();

	void Start()
	{
		Tm_medal_shop_list table = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_medal_shop_list>();
		foreach( Tm_medal_shop_list_list item in table.items )
		{
			if( item.draw_flag > 0 )
			{
				m_Items.Add( item );
			}
		}
		// Sorts by view_priority ascending, and template ID breaks ties. For example, priorities
		// 1, 1 and 2 with IDs 20, 10 and 5 give the order 10, 20, 5.
		m_Items.Sort( ( a, b ) => ( a.view_priority != b.view_priority ) ? a.view_priority.CompareTo( b.view_priority ) : a.item_template_id.CompareTo( b.item_template_id ) );

		GameObject prefab = MCSceneAssets.Load( ROW_PREFAB );
		foreach( Tm_medal_shop_list_list item in m_Items )
		{
			GameObject row = Object.Instantiate( prefab ) as GameObject;
			// BtnExchange and UpdateView rebuild this exact name, so ROW_NAME and the ID format
			// must stay in step.
			row.name = ROW_NAME + item.item_template_id;
			ParentChild.MakeParentChild( m_Grid.gameObject, row );
			row.transform.FindChild( "Label_Name" ).GetComponent<UILabel>().text = PresentName.GetName( item.gain_type, item.gain_template_id ) + " x" + item.gain_value;
			row.transform.FindChild( "Label_Medal" ).GetComponent<UILabel>().text = item.medal.ToString();
			UIButtonMessage button = row.transform.FindChild( "Button_Exchange" ).GetComponent<UIButtonMessage>();
			button.target = gameObject;
			// The row's button sends BtnExchange to this scene and passes itself as the argument.
			button.functionName = "BtnExchange";
		}
		m_Grid.Reposition();
		UpdateView();
	}

	/// <summary>所持メダルと残り交換回数</summary>
	private void UpdateView()
	{
		m_LabelMedal.text = GameMng.Inst.MedalMng.Medal.ToString();
		foreach( Tm_medal_shop_list_list item in m_Items )
		{
			Transform row = m_Grid.transform.FindChild( ROW_NAME + item.item_template_id );
			// For example, count 3 with 1 exchange already made leaves 2. A count of zero or less
			// means no limit, and "-" is shown.
			int rest = item.count - GameMng.Inst.MedalMng.GetExchangeCount( item.item_template_id );
			row.FindChild( "Label_Count" ).GetComponent<UILabel>().text = ( item.count > 0 ) ? rest.ToString() : "-";
		}
	}

	/// <summary>交換ボタン(行のボタンから): 不足・上限はここで止め、確認してから交換</summary>
	void BtnExchange( GameObject button )
	{
		// Assumes the button is a direct child of the row, so the parent's name is "Item_<id>".
		int id = int.Parse( button.transform.parent.name.Substring( ROW_NAME.Length ) );
		Tm_medal_shop_list_list item = m_Items.Find( i => i.item_template_id == id );
		// The limit check is skipped for entries whose count is not positive.
		if( item.count > 0 && GameMng.Inst.MedalMng.GetExchangeCount( id ) >= item.count )
		{
			OpenOk( "SYSTEMPOP_MEDAL_EXCHANGE_02" );
			return;
		}
		if( GameMng.Inst.MedalMng.Medal < item.medal )
		{
			OpenOk( "SYSTEMPOP_MEDAL_EXCHANGE_01" );
			return;
		}
		Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open( "SYSTEMPOP_MEDAL_EXCHANGE_00", true, true, false );
		dialog.DidYes += () =>
		{
			dialog.Dispose();
			GameMng.Inst.MedalMng.ReqMedalConsume( id, ( success ) =>
			{
				// Runs whether or not the request succeeded, so the medal and count labels always
				// reflect MedalMng afterwards.
				UpdateView();
				if( success )
				{
					OpenOk( "SYSTEMPOP_MEDAL_EXCHANGE_03" );
				}
			});
		};
		dialog.DidNo += () =>
		{
			dialog.Dispose();
		};
	}

	private void OpenOk( string key )
	{
		Dialog_SystemOk dialog = Dialog_SystemOk.Open( key, true, true, true );
		dialog.DidOk += () =>
		{
			dialog.Dispose();
		};
	}

	/// <summary>戻るボタン</summary>
	void BtnReturn()
	{
		AppMng.Inst.SetNextScene( Define.EScene.eColosseum, 0.3f, 0.1f, 0.3f );
	}
}
