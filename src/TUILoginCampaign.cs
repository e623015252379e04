/*
 * Drives the login campaign screen from a campaign present. Init waits for a new ItemIconAtlas,
 * reads the campaign bonus list for the id in Value0, and takes the current day from Value1. It
 * then adds a TUICalendar to the Calendar child, fills it, and prepares the item window from that
 * day's entry. DispBonus plays the stamp animation, then opens a popup built by GetEvent, and
 * closing the popup re-enables the buttons. Only the background button is wired, so this class
 * never sets PressBtn to ePresent.
 */
using System;
using UnityEngine;
using ZALDENEX.Net;

public class TUILoginCampaign : MCView
{
	public enum EPressBtn
	{
		eNone,
		ePresent,
		eOK,
	}

	public EPressBtn PressBtn{ get; private set; }

	/// <summary>
	/// Added to the Calendar child at runtime by Init rather than assigned in the inspector.
	/// </summary>
	private TUICalendar		m_Calendar;
	private ItemIconAtlas	m_ItemIconAtlas;
	private GameObject		m_TextLoginEvent;
	
	/// <summary>
	/// Campaign days in order: entry n-1 describes day n.
	/// </summary>
	Tm_logincampaign_bonus_list[] CampagnBonusList;
	/// <summary>
	/// 1-based current campaign day, taken from Value1 of the present.
	/// </summary>
	int 					m_alreadyGotten;
	[SerializeField]
	private TUILoginItemWindow m_ItemWindow;
   // 初期化終わったかのフラグ.
	private bool				m_Init = false;
	
	 
	// 初期化前にこのクラス生やすの禁止
	// Use this for initialization
	public void Init( RocPresentInfo m_campaignPresent, System.Action didLoad = null )
	{
		// Repeated calls return at once, so didLoad fires only for the first call.
		if( m_Init){
			return;
		}
		
		m_Init = true;
		
		m_ItemIconAtlas = new ItemIconAtlas();
		m_ItemIconAtlas.Init( () =>{
			InitInternalButton( false );
			Buttons["Sprite_BG"].target = gameObject;
			Buttons["Sprite_BG"].functionName = "BtnBG";
			CampagnBonusList = ZALDENEXApp.SharedInstance.ParamManager.GetTmLoginCampaignBonusList( (int)m_campaignPresent.Value0 );
			// Value1 must be at least 1 and no larger than the list length, because entry
			// m_alreadyGotten-1 is read below and again in GetEvent.
			m_alreadyGotten = (int)m_campaignPresent.Value1;

			// 初期カレンダーをセットアップ
			m_Calendar = transform.FindChild("Calendar").gameObject.AddComponent<TUICalendar>();
			m_Calendar.Init( m_ItemIconAtlas, CampagnBonusList, m_alreadyGotten );
			// The window shows the current day's entry; for example, day 3 uses
			// CampagnBonusList[2].
			m_ItemWindow.Init( CampagnBonusList[m_alreadyGotten-1] );
			transform.localPosition = new Vector3( 0, 0,-10);
			
			PressBtn = EPressBtn.eNone;
			m_TextLoginEvent = transform.FindChild("Text_LoginEvent").gameObject;
			// Stays hidden until StartEffect fills it and SetItemWindow shows it.
			m_ItemWindow.SetActive( false );
			if( didLoad != null ){
				didLoad();
			}
		});	
	}

	public void Dispose()
	{
		m_ItemIconAtlas.Dispose();
		Destroy( gameObject );
	}

	public void DispBonus()
	{
		PressBtn = EPressBtn.eNone;
		// Buttons stay disabled from here until the popup closes.
		SetBtnEnable(false);
		
		m_TextLoginEvent.SetActive(true);
		m_Calendar.gameObject.SetActive(true);
		m_Calendar.Play(() => {
			StartEffect();	
		} );
	}

	public void BtnReset()
	{
		PressBtn = EPressBtn.eNone;
	}

	private void StartEffect(){
		SetBtnEnable(false);
		
		// ポップアップ表示
		SetEvent();
		
		// ウインドウ右上のアイテム情報変更
		m_ItemWindow.SetItemWindow(m_ItemIconAtlas);
	}

	//ウインドウを開くときにアニメを開始
	private void SetEvent()
	{
		// On close only the buttons and the item window are restored; the event text stays as
		// DispBonus left it.
		UIEvent.Open( GetEvent(), true ).DidClose += () =>{
			SetBtnEnable(true);
			m_ItemWindow.SetActive( false );
		};
	}

	
	//呼びだしたボーナスアイテムに対してEventInfo作成
	private EventSimpleInfo GetEvent()
	{
		// The same entry the item window shows: the current day minus one.
		Tm_logincampaign_bonus_list itemData = CampagnBonusList[m_alreadyGotten-1];

		string name = "ICON_NAME_0f000002";
		int template_id = itemData.template_id_0;
		int value = itemData.value_0;
		// The key is LOGIN_EVENT_1 followed by the two-digit zero-based day index; for example,
		// day 3 gives LOGIN_EVENT_102.
		string message = "LOGIN_EVENT_1" + (m_alreadyGotten -1).ToString("00");
		
		// 項目に応じて書き出すLocalize項目を変える
		string itemName = string.Empty;
		// Chooses the localized name shown next to the amount; an unmatched type leaves itemName
		// empty and keeps value_0.
		switch( (ServerDefine)itemData.type_0) {
		case ServerDefine.PRESENT_TYPE_ITEM:
			// ITEM(アイテム)
			itemName = LocalizeName.ItemName( template_id );
			break;
		case ServerDefine.PRESENT_TYPE_CARD:
			// キャラ
			itemName = LocalizeName.CardName( template_id );
			value = 1;
			break;
		case ServerDefine.DLG_MAINTENANCE:
			// ハントチケット
			itemName = LocalizeName.HuntTicketN();
			break;
		case ServerDefine.NODLG_BOOT:
			// ハントチケットSP
			itemName = LocalizeName.HuntTicketSP();
			break;
		case ServerDefine.ITEM_TYPE_GEM_INT:
			// 闘技場チケット
			itemName = LocalizeName.ColosseumTicket();
			break;
		case ServerDefine.ACCOUNT_STATUS_TRANSFER:
			//ゴールド
			itemName = LocalizeName.Money();
			break;
		case ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET:
			// イベントハント
			itemName = LocalizeName.Coin();
			break;
		case ServerDefine.ITEM_TYPE_ABILITY_RESET:
			// リミットブレイク
			itemName = LocalizeName.LimitBreakHP();
			break;
		case ServerDefine.PRESENT_TYPE_EQUIP:
			//アイテム
			itemName = LocalizeName.EquipName( template_id );
			value = 1;
			break;
		default:
			break;
		}
		
		// For cards and equipment, the amount becomes the number of the three slots that repeat
		// template_id_0. This overwrites the 1 set in the switch, so three identical slots give 3.
		if(itemData.type_0 == (Int32)ServerDefine.PRESENT_TYPE_CARD ||itemData.type_0 == (Int32)ServerDefine.PRESENT_TYPE_EQUIP ) {
			value = GetTemplateIdNum( template_id, itemData);
		}
		
		// The name, message, item name and amount text are passed as separate arguments.
		return new EventSimpleInfo( name, message, itemName, value.ToString(), true, 2, 
			EventStageDefine.EPos.eLeft );   
	}

	//獲得したアイテムを返す
	int GetTemplateIdNum( int templateId, Tm_logincampaign_bonus_list list )
	{
		if( list == null){
			return 0;
		}

		int num = 0;
		if( list.template_id_0 == templateId ){
			num++;
		}
		if( list.template_id_1 == templateId ){
			num++;
		}
		if( list.template_id_2 == templateId ){
			num++;
		}
		return num;
	}

	//ボタンの有効、無効を切り替える
	private void SetBtnEnable( bool isEnable ){
		// Collects every active UIButton under this object, including those in the calendar.
		UIButton[] UIButtons = transform.GetComponentsInChildren<UIButton>();
		foreach( UIButton UIButton in UIButtons ){
			UIButton.isEnabled = isEnable;
		}	
	}
	/// <summary>
	/// Called by name through the Sprite_BG target set up in Init.
	/// </summary>
	void BtnBG()
	{
		PressBtn = EPressBtn.eOK;

	}

}
