/*
 * Instantiates the bonus pop-up and wires its close button to destroy it. It then adds one grid
 * row per visible bonus step, showing the purchase total, reward name, quantity, icon and a given
 * mark. Last, it asks the grid to lay the rows out again.
 */
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// Pop-up listing every reward step of the item bonus event: the purchase total each needs, the
/// reward and whether it is already given (steps before the next index). Hidden steps
/// (present_type 0) are left out.
/// </summary>
public class UIPayItemEventList : MonoBehaviour
{
	public static UIPayItemEventList Open( ItemIconAtlas atlas, Tm_bonus_item_list[] itemList, int nextIndex )
	{
		GameObject go = Instantiate( MCSceneAssets.Load( "Pay/UIPayItemEventList" ) ) as GameObject;
		UIPayItemEventList view = go.GetComponent<UIPayItemEventList>();
		view.Init( atlas, itemList, nextIndex );
		return view;
	}

	private void Init( ItemIconAtlas atlas, Tm_bonus_item_list[] itemList, int nextIndex )
	{
		UIButtonMessage msg = transform.FindChild( "Button_Close" ).gameObject.GetComponent<UIButtonMessage>();
		msg.target = gameObject;
		msg.functionName = "OnTapClose";

		GameObject grid = transform.FindChild( "List/Grid" ).gameObject;
		GameObject rowPrefab = MCSceneAssets.Load( "Pay/ListItem_PayItemEvent" );
		foreach( Tm_bonus_item_list item in itemList )
		{
			if( item.present_type == 0 ) continue;
			GameObject row = MCUIManager.CreateChild( grid, rowPrefab );
			// Three-digit names, e.g. 7 becomes 007, keep rows in bonus-index order when names are
			// compared as text.
			row.name = item.bonus_index.ToString( "000" );
			Transform t = row.transform;
			t.FindChild( "Label_Purchase" ).GetComponent<UILabel>().text = string.Format( Localization.Localize( "PAY_BONUS_EVENT_06" ), item.purchase );
			t.FindChild( "Label_Name" ).GetComponent<UILabel>().text = PresentName.GetName( item.present_type, item.present_template_id );
			t.FindChild( "Label_Num" ).GetComponent<UILabel>().text = PresentName.GetQuantity( item.present_type, item.present_value, item.present_template_id );
			// A step counts as given when its index is below nextIndex; e.g. nextIndex 3 marks
			// indexes 1 and 2 as given but not 3.
			t.FindChild( "Issued" ).gameObject.SetActive( item.bonus_index < nextIndex );
			atlas.SetSprite( t.FindChild( "Item" ).GetComponent<UISprite>(), t.FindChild( "Card" ).GetComponent<UISprite>(), item.present_type, item.present_template_id, CardResourceDefine.ESpriteType.eIcon );
		}
		// Rows are all added first, then repositionNow lets the grid place them in one pass.
		grid.GetComponent<UIGrid>().repositionNow = true;
	}

	void OnTapClose()
	{
		// Closing only destroys the pop-up; nothing is reported back to the opener.
		Destroy( gameObject );
	}
}
