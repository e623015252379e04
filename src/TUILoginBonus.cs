/*
 * Drives the regular login bonus screen. Init waits for an ItemIconAtlas to load, then wires the
 * present and background buttons. It sets up the bonus card, calendar and item window from the
 * player's current bonus day, then calls didLoad. DispBonus disables the buttons and plays the
 * calendar stamp animation, then opens a popup describing the bonus. Closing that popup re-enables
 * the buttons and shows the present button. The caller polls PressBtn to learn which button was
 * pressed and calls BtnReset to clear it.
 */
using System;
using UnityEngine;
using ZALDENEX.Net;

public class TUILoginBonus : MCView
{
	public enum EPressBtn
	{
		eNone,
		ePresent,
		eOK,
	}

	/// <summary>
	/// Set by the button handlers wired in Init and reset to eNone by BtnReset and the display
	/// methods.
	/// </summary>
	public EPressBtn PressBtn{ get; private set; }

	[SerializeField]
	private TUILoginItemWindow	_LoginItemWindow;
	[SerializeField]
	private TUIBonusCard	_BonusCard;
	[SerializeField]
	private TUICalendar		_Calendar;
	[SerializeField]
	private GameObject		_ButtonPresent;
	[SerializeField]
	private GameObject		_TextLoginEvent;
	[SerializeField]
	private GameObject		_BonusItemWindowMask;
		
	// 初期化終わったかのフラグ.
	private bool				m_Init = false;
	/// <summary>
	/// Created by Init and disposed in Dispose; shared with the calendar icons and the item window.
	/// </summary>
	private ItemIconAtlas		m_ItemIconAtlas;
	
   
	// 初期化前にこのクラス生やすの禁止
	// Use this for initialization
	public void Init( System.Action didLoad = null )
	{
		// Repeated calls return at once, so didLoad fires only for the first call.
		if( m_Init){
			return;
		}
		
		m_Init = true;
		
		m_ItemIconAtlas = new ItemIconAtlas();
		// All setup waits for the atlas callback, so DispCard and DispBonus should be called only
		// after didLoad has run.
		m_ItemIconAtlas.Init( () =>{
			InitInternalButton( false );
			Buttons["Button_Present"].target = gameObject;
			Buttons["Button_Present"].functionName = "BtnPresent";
			Buttons["Sprite_BG"].target = gameObject;
			Buttons["Sprite_BG"].functionName = "BtnBG";

			// The current 1-based bonus day selects the entry shown in the item window.
			int offset = GameMng.Inst.PlayerInfo.Present.GetLoginBonusDay();
			Tm_loginbonus_bonus_list list  = GameMng.Inst.PlayerInfo.Present.GetBonusItem( offset );
			
			// 初期カレンダーをセットアップ
			_BonusCard.Init();
			_Calendar.Init( m_ItemIconAtlas );
			_LoginItemWindow.Init( list );
			_BonusItemWindowMask.SetActive( false );
			transform.localPosition = Vector3.zero;
			
			PressBtn = EPressBtn.eNone;
			if( didLoad != null  ){
				didLoad();
			}
		});	
	}

	public void Dispose()
	{
		// Requires that Init has already created the atlas.
		m_ItemIconAtlas.Dispose();
		Destroy( gameObject );
	}

	public void DispCard()
	{
		// Switches to the card view: it clears the pressed button, hides the event text, present
		// button and calendar, then shows the card.
		PressBtn = EPressBtn.eNone;
		HideLoginBonusButton(true);

		_TextLoginEvent.SetActive(false);
		_ButtonPresent.SetActive(false);
		
		_Calendar.gameObject.SetActive(false);
		_BonusCard.DispOn();
	}

	public void DispBonus()
	{
		PressBtn = EPressBtn.eNone;
		
		HideLoginBonusButton(false);
		SetBtnEnable(false);
		_BonusCard.DispOff();
		
		_TextLoginEvent.SetActive(true);
		_Calendar.gameObject.SetActive(true);
		// StartEffect runs only after the calendar has revealed today's stamp and finished its
		// wait.
		_Calendar.Play(() => {
			StartEffect();	
		} );
	}

	public void BtnReset()
	{
		PressBtn = EPressBtn.eNone;
	}

	public void HideLoginBonusButton( bool flag )
	{
	}

	private void StartEffect(){
		// The buttons stay disabled until the popup opened by SetEvent is closed.
		SetBtnEnable(false);
		
		// ポップアップ表示
		SetEvent();
		
		// ウインドウ右上のアイテム情報変更
		_LoginItemWindow.SetItemWindow( m_ItemIconAtlas );
	}

	//ウインドウを開くときにアニメを開始
	private void SetEvent()
	{
		// The close handler restores the buttons and shows the present button. It also hides the
		// item window and its mask, which StartEffect had filled.
		UIEvent.Open( GetEvent(), true ).DidClose += () =>{
			SetBtnEnable(true);
			_ButtonPresent.SetActive(true);
			_LoginItemWindow.SetActive( false );
			_BonusItemWindowMask.SetActive( false );
		};
	}

	//呼びだしたボーナスアイテムに対してEventInfo作成
	private EventSimpleInfo GetEvent()
	{
		// Without a pending login bonus, no event info is built, and UIEvent.Open receives null.
		if( GameMng.Inst.PlayerInfo.Present.GetLoginBonus() == false ){
			return null;
		}
		Tm_loginbonus_bonus_list itemData = GameMng.Inst.PlayerInfo.Present.GetBonusItem( GameMng.Inst.PlayerInfo.Present.GetLoginBonusDay() );

		string name = "ICON_NAME_0f000001";
		// The text key starts as LOGIN_EVENT_ plus the two-digit present type; for example, type 2
		// gives LOGIN_EVENT_02.
		string message = "LOGIN_EVENT_" + itemData.type_0.ToString("00");
		int template_id = itemData.template_id_0;
		int value = itemData.value_0;

		// For item presents the key is extended by the item's master type. The first group of
		// types appends _01 and is localized with the item name. The level-up kit appends the
		// two-digit type and also passes the amount. Other types append the type and leave the
		// message as an unlocalized key.
		if( itemData.type_0 == (Int32)ServerDefine.PRESENT_TYPE_ITEM ){
			
			Tm_item_list master = ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList( template_id );
			
			switch( (ServerDefine)master.type ){
					
			case ServerDefine.ACCOUNT_STATUS_CONSTRAINT:
			case ServerDefine.ACCOUNT_STATUS_DENIED:
			case ServerDefine.ACCOUNT_STATUS_TRANSFER:
			case ServerDefine.DLG_MAINTENANCE:
			case ServerDefine.NODLG_BOOT:
			case ServerDefine.ITEM_TYPE_GEM_INT:
			case ServerDefine.ITEM_TYPE_GEM_ABI:
				message = message + "_01";
				message = Localization.Localize(
					message, 
					LocalizeName.ItemName( template_id )
				);
				break;
					
			case ServerDefine.ITEM_TYPE_EQUIP_LEVELUP_KIT:
				message = message + "_" + master.type.ToString("00");
				message = Localization.Localize(
					message, 
					LocalizeName.ItemName( template_id ),
					value
				);
				break;

			default:
				message = message + "_" + master.type.ToString("00");
				break;
			}
		}
		
		
		// For cards and equipment, Quantity receives the repeat count, the key, and the key with S
		// appended. The localized card or equipment name and the count are also passed in.
		if( itemData.type_0 == (Int32)ServerDefine.PRESENT_TYPE_CARD ){
			int num = GetTemplateIdNum( template_id, itemData );
			
			return new EventSimpleInfo( name,
					LocalizeName.Quantity( num, message, message + "S" ),
					LocalizeName.CardName( template_id ),
					num.ToString(),
					true,
					1,
					EventStageDefine.EPos.eLeft);
		}

		if( itemData.type_0 == (Int32)ServerDefine.PRESENT_TYPE_EQUIP ){
			int num = GetTemplateIdNum( template_id, itemData );
			
			return new EventSimpleInfo( name,
					LocalizeName.Quantity( num, message, message + "S" ),
					LocalizeName.EquipName( template_id ),
					num.ToString(),
					true,
					1,
					EventStageDefine.EPos.eLeft);
		}
				
		// Any other present type shows the message with value_0 as its text.
		return new EventSimpleInfo( name, message, value.ToString(), true, 1, 
			EventStageDefine.EPos.eLeft );   
	}

	//獲得したアイテムを返す
	int GetTemplateIdNum( int templateId, Tm_loginbonus_bonus_list list )
	{
		// Counts how many of slots 0 to 2 hold templateId, giving 0 to 3; for example, slots 10,
		// 10, 20 with templateId 10 give 2. Because callers pass template_id_0, a non-null list
		// always yields at least 1.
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
		// Collects every active UIButton under this object, so the setting covers the calendar's
		// buttons too.
		UIButton[] UIButtons = transform.GetComponentsInChildren<UIButton>();
		foreach( UIButton UIButton in UIButtons ){
			UIButton.isEnabled = isEnable;
		}	
	}
	
	void Start()
	{
	}

	void Update()
	{
		
	}

	/// <summary>
	/// Called by name through the Button_Present target set up in Init.
	/// </summary>
	void BtnPresent()
	{

		PressBtn = EPressBtn.ePresent;
	}

	void BtnBG()
	{
		// Called by name through the Sprite_BG target set up in Init.
		PressBtn = EPressBtn.eOK;

	}

}
