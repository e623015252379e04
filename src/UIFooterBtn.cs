/*
 * Controls one footer button's badge object, Batch, and its optional ticket sprite and count
 * label. Init finds the children, hides the badge on the deadman button and hides tickets.
 * SetInfomark shows the badge for any count above 0. SetTicketNum shows the badge and ticket
 * sprite only when the count is above 0 and always writes the number.
 */
using UnityEngine;


// フッターボタン制御
public class UIFooterBtn : MonoBehaviour
{
	const float    UNENABLE_COLOR_RATIO = 0.5f;
	const float    ENABLE_COLOR_RATIO   = 1.0f;
	private GameObject Batch;
	private UISprite   Tickets;
	private UILabel    TicketNum;
	
	// 初期読み込み時に実行する処理
	public void Init()
    {
    	// ローカル変数初期化
		Batch        = base.transform.FindChild("Batch").gameObject;
		if( this.gameObject.name.Equals("Button_deadman") ) {
			Batch.SetActive(false);
		}
		if( base.transform.FindChild("Text_Tickets") != null ) {
			Tickets = base.transform.FindChild("Text_Tickets").gameObject.GetComponent<UISprite>();
		}
		if( Batch.transform.FindChild("Label_BatchNO") != null ) {
			TicketNum = Batch.transform.FindChild("Label_BatchNO").gameObject.GetComponent<UILabel>();
		}

		// On buttons without a Text_Tickets child this returns early, so their badge keeps the
		// prefab's state.
		SetTicketEnable(false);
    }
    
	public void SetInfomark(int num)
	{
		if( Batch == null ) {
			return;
		}

		if( num > 0 ) {
			Batch.SetActive(true);
		}
		else {
			Batch.SetActive(false);
		}
	}
	
	public void SetTicketNum(int num)
	{
		// Buttons that lack the ticket sprite or badge label ignore ticket counts.
		if( Tickets == null || TicketNum == null ) {
			return;
		}

		SetTicketEnable( num>0 );
				
		TicketNum.text = num.ToString();
	}
	
	// チケットの有効、無効設定
	private void SetTicketEnable(bool bEnable)
	{
		if( Batch == null || Tickets == null ) {
			return;
		}

		Batch.SetActive(bEnable);
		Tickets.enabled  = bEnable;
	}
}
