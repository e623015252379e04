/*
 * Drives the coin-purchase screen's UI: the coin balance, the monthly spend and cap, the coin
 * bonus timer and the product list. Init finds its labels and hides the spend panel, which
 * SetPayLimit shows once a cap is known. CreateList builds one list item per product and plays the
 * character tween; that tween's event dialog refreshes the bonus-item view when it closes. Update
 * redraws the balance every frame, and the spend figures while that panel is shown. The latest
 * instance is published through SharedInstance from Awake until OnDestroy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UIDefine;

public class Screen_Pay : MCView
{
	[SerializeField]
	private CoinInfoPopup coinInfoPopupPrefab;
	[SerializeField]
	private GameObject viewCoinInfoPopupButton;
	[SerializeField]
	private GameObject descriptionDialogPrefab;
	[SerializeField]
	private UILabel m_LabelCoinBonus;
	[SerializeField]
	private UILabel m_LabelCoinBonusCount;
	[SerializeField]
	private UILabel m_LabelCoinBonusLeftTime;
	
	[SerializeField]
	private GameObject m_OtokuTextBG;
	[SerializeField]
	private int fontColorWarningStartHour;
	
	[SerializeField]
	private GameObject m_CoinEventObject;
	[SerializeField]
	private GameObject m_CharaAnchorObject;
	[SerializeField]
	private UIPayItemEvent m_UIPayItemEvent;
	
	[SerializeField]
	private Color normalColor = Color.white;
	[SerializeField]
	private Color warningColor = Color.red;
	
	private ListItem_PayCoin[] m_listItemPayCoinArray;
	
	GameObject m_MoneyBalance;
	
	UILabel m_Coin;
	UILabel m_MonthlySumPay;
	UILabel m_PayLimmit;
	int m_PayLimit;
	
	TweenPosition m_Tp;
	
	public bool m_popup = true;

	public static Screen_Pay SharedInstance { get; private set; }
	public bool IsLoadedProductList { get; private set; }

	/// <summary>
	/// Must run before CreateList, whose PlayTween uses the tween found here. Update does nothing
	/// until this sets m_Coin, which happens after m_MoneyBalance is found.
	/// </summary>
	public void Init (ScenePay scene, bool isOverTwenty)
	{
		InitInternalButton (false);
		SoundMng.Inst.BGM.Play (SoundDefine.BGM.City);

		UIInfobar bar = UIInfobar.Attach (scene.INFO_BAR, scene.UIBase);
		bar.Init (true);
		bar.SetBntFunction (gameObject, "BtnReturn");
		FadeCtrl fade = GraphicsMng.Inst.Fade;
		fade.DidEnd += () => {
			bar.SetInformation ("RECENT_FIX_MESSAGE_013", true);
		};

		m_MoneyBalance = GameObject.Find ("MoneyBalance");
		m_MonthlySumPay = GameObject.Find ("Label_Maney").GetComponent<UILabel> ();
		m_PayLimmit = GameObject.Find ("Label_ManeyBalance").GetComponent<UILabel> ();
		m_MoneyBalance.SetActive (false);
		
		m_Coin = transform.Find ("MoneyNum/Label_coin").GetComponent<UILabel> ();
		
		m_Tp = transform.Find ("Chara_Anchor/chara01").GetComponent<TweenPosition> ();
		m_Tp.enabled = false;
		
		setCoinBonusEventCoinInfo ();
	}

	/// <summary>
	/// Item i gets index i and productList[i], so the caller's order is kept in the items and in
	/// m_listItemPayCoinArray; each call replaces the array.
	/// </summary>
	public void CreateList (List<IabSkuDetails> productList, System.Action<IabSkuDetails> requestPaymentStart, System.Action didCancelledDialog)
	{
		// フォルダから商品オブジェクトを読み込む
		GameObject itemParentObj = MCSceneAssets.Load<GameObject> ("Pay/ListItem_Coin");
		// UIGridを持ってるオブジェクトを探す
		GameObject listObj = transform.FindChild ("CoinVendor/List_Coin/Grid").gameObject;
		
		m_listItemPayCoinArray = new ListItem_PayCoin[productList.Count];
		for (int i = 0; i < productList.Count; i++) {

			GameObject goItem = MCUIManager.CreateChild (listObj, itemParentObj);

			// 親オブジェクトを割り出す
			ListItem_PayCoin listItem = goItem.GetComponent<ListItem_PayCoin> ();
			listItem.Init (i, productList [i], requestPaymentStart, didCancelledDialog);
			m_listItemPayCoinArray [i] = listItem;
		}
		
		// Both flags are set after all items exist, so the grid lays them out together.
		listObj.GetComponent<UIGrid> ().sorted = true;
		listObj.GetComponent<UIGrid> ().repositionNow = true;

		PlayTween ();
	}

	/// <summary>
	/// Turns the breakdown button and every button under the coin-info button object on or off
	/// together.
	/// </summary>
	public void SetEnableCoinDetailButton (bool bEnabled)
	{
		Buttons ["PSP2_Coin_BreakDown"].enabled = bEnabled;
		UIButton[] infobuttons = viewCoinInfoPopupButton.GetComponentsInChildren<UIButton> ();
		foreach (UIButton btn in infobuttons) {
			btn.SetEnable (bEnabled);
		}
	}

	public void SetPayLimit (int payLimit)
	{
		m_MoneyBalance.SetActive (true);
		m_PayLimit = payLimit;
	}

	public void setCoinBonusEventCoinInfo ()
	{
		// While the coin bonus event runs, shows the three bonus labels and the background and
		// fills the remaining count into the localized format; otherwise hides all four.
		if (GameMng.Inst.PlayerInfo.CoinBonusEvent.isBonusEventCoinActive) {
			m_LabelCoinBonusLeftTime.gameObject.SetActive (true);
			m_LabelCoinBonus.gameObject.SetActive (true);
			m_LabelCoinBonusCount.gameObject.SetActive (true);
			m_OtokuTextBG.SetActive (true);
			SetCoinTimeLimit ();
			m_LabelCoinBonus.text = Localization.Localize ("PAY_BONUS_EVENT_02");
			m_LabelCoinBonusCount.text = String.Format (Localization.Localize ("PAY_BONUS_EVENT_04"), GameMng.Inst.PlayerInfo.CoinBonusEvent.BonusEventCoinLeftCount);
			
		} else {
			m_LabelCoinBonusLeftTime.gameObject.SetActive (false);
			m_LabelCoinBonus.gameObject.SetActive (false);
			m_LabelCoinBonusCount.gameObject.SetActive (false);
			m_OtokuTextBG.SetActive (false);
		}
	}

	public void reDrawListItemPayCoin ()
	{
		// This array is filled only by CreateList, so the null check is what keeps the call from
		// failing before the list exists.
		if (m_listItemPayCoinArray != null) {

			for (int i = 0; i < m_listItemPayCoinArray.Length; i++) {
				m_listItemPayCoinArray [i].setLabelCoinBonus ();
			}
			
		}
	}

	/// <summary>
	/// didEnd runs only when the server reports success; on failure nothing is called.
	/// </summary>
	public void RequestUserRegisterBirthDatetime (int birthDayType, Action didEnd)
	{
        ZALDENEXNetManager.SharedInstance.NetAPI.Login.RequestUserRegisterBirthDatetime (birthDayType, delegate(bool success) {
			if (success) {
				didEnd ();
			}
		});
	}
	
	/// <summary>
	/// Opens at most one coin-info popup, and none while m_popup is false.
	/// </summary>
	void OnTapCoinInfoButton ()
	{
		if (!m_popup) {
			return;
		}
		if (CoinInfoPopup.Exists) {
			return;
		}
		Instantiate (coinInfoPopupPrefab);
	}

	void Update ()
	{
		if (m_Coin == null) {
			return;
		}

		m_Coin.text = GameMng.Inst.PlayerInfo.Value.Coin.ToString ();

		// m_MoneyBalance stays inactive until SetPayLimit, so the spend and cap show only once a
		// cap is set. The n0 format adds group separators, so 30000 shows as ￥30,000 with comma
		// grouping.
		if (m_MoneyBalance.activeSelf) {
			m_MonthlySumPay.text = String.Format ("￥{0:n0}", GameMng.Inst.PlayerInfo.Value.PurchaceMonth);
			m_PayLimmit.text = String.Format ("￥{0:n0}", m_PayLimit);
		}
		
		if (GameMng.Inst.PlayerInfo.CoinBonusEvent.isBonusEventCoinActive) {
			SetCoinTimeLimit ();
		}
	}
	
	/// <summary>
	/// With fewer hours left than fontColorWarningStartHour, the label turns warningColor. With a
	/// threshold of 24, 5 hours left is drawn red by default, and 30 hours left uses normalColor.
	/// </summary>
	private void SetCoinTimeLimit ()
	{
		
		m_LabelCoinBonusLeftTime.text = GameMng.Inst.PlayerInfo.CoinBonusEvent.SetCoinTimeLimitText (Localization.Localize ("PAY_BONUS_EVENT_01"));
		
		if (GameMng.Inst.PlayerInfo.CoinBonusEvent.getCoinLeftHour () >= fontColorWarningStartHour) {
			m_LabelCoinBonusLeftTime.color = normalColor;
		} else {
			m_LabelCoinBonusLeftTime.color = warningColor;
		}
	}
	
	void BtnReturn ()
	{
		AppMng.Inst.SetNextScene (AppMng.Inst.PreScene, 0.3f, 0.1f, 0.3f,null,false);
	}
	
	/// <summary>
	/// Restarts the character tween from its start, then opens the event dialog; the bonus-item
	/// view is set only after that dialog closes.
	/// </summary>
	void PlayTween ()
	{
		m_Tp.enabled = true;
		m_Tp.Reset ();
		m_Tp.Play (true);
		EventSimpleInfo info = new EventSimpleInfo ("ICON_NAME_0f000002", "PAY_LIST_EVENT_00", string.Empty, false, 1, EventStageDefine.EPos.eLeft);
		UIEvent dialog = UIEvent.Open (info, true);
		dialog.DidClose += () => {
			setBonusItemEventInfo ();
		};
	}
	
	/// <summary>
	/// While the item bonus event runs, the event panel replaces the character anchor and
	/// UIPayItemEvent is initialised again; otherwise the character is shown.
	/// </summary>
	public void setBonusItemEventInfo ()
	{
		if (GameMng.Inst.PlayerInfo.CoinBonusEvent.isBonusEventItemActive) {
			
			m_CharaAnchorObject.SetActive (false);
			m_CoinEventObject.SetActive (true);
			
			m_UIPayItemEvent.Init ();
		} else {
			
			m_CharaAnchorObject.SetActive (true);
			m_CoinEventObject.SetActive (false);
		}
		
	}
	
	void Awake ()
	{
		SharedInstance = this;
	}

	void OnDestroy ()
	{
		SharedInstance = null;
	}
	
	public void EnablePopup (bool popup)
	{
		m_popup = popup;
	}
}
