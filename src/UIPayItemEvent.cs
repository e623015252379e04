/*
 * Fills the pay screen's bonus-item event panel: the next reward earned by buying coins, how much
 * more must be bought for it, and the time left. Init reads the event's reward list and next index
 * from the player's bonus event state. It then shows either that reward with its icon or, when
 * none applies, the issued-items view. Update keeps the time label current while the event runs,
 * and the info button opens the full reward list.
 */
using UnityEngine;
using ZALDENEX.Net;

public class UIPayItemEvent : MCView
{
	[SerializeField]
	GameObject m_IssuedItemObject;
	
	[SerializeField]
	GameObject m_textBG1;
	[SerializeField]
	GameObject m_textBG2;
	
	[SerializeField]
	UILabel m_LabelNextText;
	[SerializeField]
	UILabel m_LabelNextCoinNum;
	[SerializeField]
	UILabel m_LabelLeftTime;
	[SerializeField]
	UILabel m_LabelItameName;
	[SerializeField]
	UILabel m_LabelItameNum;
	[SerializeField]
	UISprite Item_Dummy;
	[SerializeField]
	UISprite Card_Dummy;
	
	[SerializeField]
	int fontColorWarningStartHour;
	[SerializeField]
	private Color normalColor = Color.yellow;
	[SerializeField]
	private Color warningColor = Color.red;
	
	[SerializeField]
	private UIPayEventSignBoard m_SignBoard;
	
	private Tm_bonus_item_list[] m_itemlist;
	
	private int m_nextItemIndex;
	
	private bool m_initialized = false;
	
	private ItemIconAtlas m_Atlas = new ItemIconAtlas ();
	
	public void Init ()
	{
		int tid = GameMng.Inst.PlayerInfo.CoinBonusEvent.BonusEventItemTemplateId;
		m_itemlist = ZALDENEXApp.SharedInstance.ParamManager.GetTmBonusItemAry (tid);
		m_nextItemIndex = GameMng.Inst.PlayerInfo.CoinBonusEvent.BonusEventItemNextIndex;
		
		string imageURL = GameMng.Inst.PlayerInfo.CoinBonusEvent.BonusEventItemEventImgURL;
		if( imageURL != null && imageURL != string.Empty){
			m_SignBoard.Init(imageURL);
		}
		
		// The first entry whose bonus_index equals the next index wins; if none matches, the panel
		// shows the issued view.
		Tm_bonus_item_list nextItem = null;
		for (int i = 0; i < m_itemlist.Length; i++) {
			if (m_itemlist [i].bonus_index == m_nextItemIndex) {
				nextItem = m_itemlist [i];
				break;
			}
		}
		
		if (nextItem != null) {
			// 非表示条件にはまってる場合は無い扱い
			if (nextItem.present_type == 0) {
              nextItem = null;  
            } 	

		}
		
		if (nextItem != null) {
			m_LabelNextText.enabled = true;
			m_LabelNextCoinNum.enabled = true;
			m_IssuedItemObject.SetActive (false);
			
			m_textBG1.SetActive (true);
			m_textBG2.SetActive (true);
			
			m_LabelNextText.text = Localization.Localize ("PAY_BONUS_EVENT_05");
			m_LabelNextCoinNum.text = string.Format (Localization.Localize ("PAY_BONUS_EVENT_06"), GameMng.Inst.PlayerInfo.CoinBonusEvent.BonusEventItemNextPurchase);
			
			m_LabelItameName.gameObject.SetActive (true);
			m_LabelItameName.SetLavelWithScaling (PresentName.GetName (nextItem.present_type, nextItem.present_template_id));
			m_LabelItameNum.gameObject.SetActive (true);
			
			// The quantity shown is 1 for random-card and rank-up-ticket types and present_value
			// otherwise; only the card type passes its template ID, and other types pass -1.
			if (nextItem.present_type == (int)PresentDefine.EPresentType.eCard) {
                m_LabelItameNum.text = PresentName.GetQuantity (nextItem.present_type, nextItem.present_type == (int)PresentDefine.EPresentType.eRandomCard || nextItem.present_type == (int)PresentDefine.EPresentType.eRankUpTicket ? 1 : nextItem.present_value, nextItem.present_template_id);  

            } else {
                m_LabelItameNum.text = PresentName.GetQuantity (nextItem.present_type, nextItem.present_type == (int)PresentDefine.EPresentType.eRandomCard || nextItem.present_type == (int)PresentDefine.EPresentType.eRankUpTicket ? 1 : nextItem.present_value,-1);  
            }
			// The atlas is loaded only on the first Init, and the icon is set once loading ends;
			// later calls set the icon at once.
			if (!m_initialized) {
				m_Atlas.Init(()=>{
					setIconSprite(nextItem);
				});
			} else {
				setIconSprite(nextItem);
			}
			
		} else {
			
			m_IssuedItemObject.SetActive (true);
			m_LabelNextText.enabled = false;
			m_LabelNextCoinNum.enabled = false;
			
			m_textBG1.SetActive (false);
			m_textBG2.SetActive (false);
			
			m_LabelItameName.gameObject.SetActive (false);
			m_LabelItameNum.gameObject.SetActive (false);
			Item_Dummy.gameObject.SetActive (false);
			Card_Dummy.gameObject.SetActive (false);
			// Even with no reward to show, the atlas is loaded once, since OnTapInfoButton hands
			// it to the reward list.
			if(!m_initialized){
				m_Atlas.Init(null);
			}
		}

		SetItemTimeLimit ();
		
		m_initialized = true;
		
	}
	
	private void setIconSprite(Tm_bonus_item_list nextItem){
		m_Atlas.SetSprite (Item_Dummy, Card_Dummy, nextItem.present_type, nextItem.present_template_id, CardResourceDefine.ESpriteType.eIcon);
	}
	
	private void SetItemTimeLimit ()
	{
		
		m_LabelLeftTime.text = GameMng.Inst.PlayerInfo.CoinBonusEvent.SetItemTimeLimitText (Localization.Localize ("PAY_BONUS_EVENT_07"));
		
		// Below fontColorWarningStartHour hours left, the time label is drawn in warningColor, red
		// by default.
		if (GameMng.Inst.PlayerInfo.CoinBonusEvent.getItemLeftHour () >= fontColorWarningStartHour) {
			m_LabelLeftTime.color = normalColor;
		} else {
			m_LabelLeftTime.color = warningColor;
		}
	}
	
	void Update ()
	{
		if(GameMng.Inst.PlayerInfo.CoinBonusEvent.isBonusEventItemActive){
			SetItemTimeLimit();
		}
	}
	
	/// <summary>
	/// Opens the list with the same atlas, reward list and next index read in the last Init.
	/// </summary>
	void OnTapInfoButton ()
	{
		UIPayItemEventList.Open (m_Atlas, m_itemlist, m_nextItemIndex);
	}
}
