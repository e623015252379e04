/*
 * Lets the player choose exactly three of a card's ability slots and sends them to the server as
 * its new ability set. It pays with the first ability-reset item held, or else with the coin price
 * from shop row AR_SHOP_ITEM_ID. Callers run Open (prefab load plus Init), then SetCard, then
 * SetData, since SetData reads the card and the buttons Init cached. onAbilityReset validates the
 * choice and opens ZMEUIAbilityResetConfirmWnd, whose OK calls DoReset; that window reads the
 * selection and cost back through the public getters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZALDENEX.Net;

public class ZMEUIAbilityReset : MCView, IDisposable
{
    // アビリティリセットの予備の金平糖で使用する金平糖購入リストテーブル行ID
    private const int   AR_SHOP_ITEM_ID = 9;

    [SerializeField]
    private MUIStatus               m_status;

    [SerializeField]
    private UIButton[]              m_detailAbilityButton;

    [SerializeField]
    private UnityEngine.GameObject[] m_textSelected;

    [SerializeField]
    private UILabel                 m_labelItemnum;

    [SerializeField]
    private UILabel                 m_labelCoin;

    [SerializeField]
    private UILabel                 m_retrainNotice;

    [SerializeField]
    private UnityEngine.GameObject  m_btnItem;

    [SerializeField]
    private UnityEngine.GameObject  m_btnCoin;

    /// <summary>
    /// Taken from m_status in Init; index i is slot i of m_AbilityId, so SetAbilityName needs at
    /// least six buttons.
    /// </summary>
    AbilityInfoBtn[]    m_AbilitySelectButton;
 
    bool[]              is_abilitySelected;
    /// <summary>
    /// Number of set flags, kept between 0 and 3; it also says how many leading
    /// SelectedAbilityIndex entries are valid.
    /// </summary>
    int                 m_abilitySelectedNum;

    MergeCardInfo       m_card;
    /// <summary>
    /// The card's current ability IDs, used for the initial selection and the unchanged-set check,
    /// and reread after a successful reset.
    /// </summary>
    int[]               m_memoriedAbilityID;

    /// <summary>
    /// Six slot IDs: slot 0 is the last skill and slots 1-5 are abilities 0-4; an ID of 0 or less
    /// means the slot is empty.
    /// </summary>
    List<int>           m_AbilityId = new List<int>();

    /// <summary>
    /// First ability-reset item found in Init, or null when none is held.
    /// </summary>
    ItemInfo		    m_abilityResetItem;

    ZALDENEX.Net.Tm_coin_shop_list_list m_AR_ShopItem;   // 金平糖購入リストテーブルの当該データ

    int[]               SelectedAbilityIndex;      // 選択されたアビリティボタンのインデックス

	public static
    ZMEUIAbilityReset
    Open()
    {
        GameObject assetObj = MCSceneAssets.Load("MergeEmpower/UI_AbilityReset");
        GameObject inst = Instantiate(assetObj) as GameObject;
        ZMEUIAbilityReset dialog = inst.GetComponent<ZMEUIAbilityReset>();
        dialog.Init();
        return dialog;
    }

	public static void
    Close()
    {
        ZMEUIAbilityReset inst = FindObjectOfType(typeof(ZMEUIAbilityReset)) as ZMEUIAbilityReset;
        if(inst == null)
        {
            return;
        }
        inst.Dispose();
    }

	public void
    Dispose()
    {
        Destroy(gameObject);
    }

    void Init()
    {
        // 説明文
        m_retrainNotice.text = string.Format(Localization.instance.Get("SYSTEMPOP_DEDMAN_MIX_17"));

        // アビリティリセットの予備の金平糖で使用する金平糖購入リストテーブルの当該データを取得しておく
        m_AR_ShopItem = ZALDENEXApp.SharedInstance.ParamManager.GetTmCoinShopList(AR_SHOP_ITEM_ID);

        m_AbilitySelectButton = m_status.DispAbilityButtons;

        // 諸々取っておく
        List<ItemInfo> items = GameMng.Inst.PlayerInfo.Value.Item.FindItem(ZALDENEX.Net.ServerDefine.ITEM_TYPE_ABILITY_RESET);
		if (items.Count > 0) {
			m_abilityResetItem = items[0];
		}

        // Three entries, one per allowed selection, filled by SetAbilityName and pushAbirityBtn.
        SelectedAbilityIndex = new int[3];
    }

    public void SetCard(MergeCardInfo card)
    {
        m_card = card;
    }

    public void
    SetData()
    {
        // SetCard must have run first; every call resets the selection to whatever matches the
        // card's current abilities.
        m_memoriedAbilityID = m_card.Card.CardAbility.GetAbilityTempIdAry();

        m_status.SetDataA(m_card);

        is_abilitySelected = new bool[m_AbilitySelectButton.Length];
        for (int i = 0; i < is_abilitySelected.Length; i++) is_abilitySelected[i] = false;
        SetAbilityName();
        SetAbilityBtnColor();

        SetItemNum();
        SetCoinNum();
    }

    // 選択されている合体強化素材のアイテム数表示を更新する。
    private void SetItemNum()
    {
        int num = getItemNum();

        // テキストの更新
        m_labelItemnum.text = getItemQuantity(num);

        if (num != 0)
        {   // 強化素材アイテムが所持品にある場合 アイテムボタンを点灯
            m_btnItem.SetActive(true);
            m_btnCoin.SetActive(false);
        }
        else
        {   // 強化素材アイテムが所持品にない場合 金平糖ボタンを点灯
            m_btnItem.SetActive(false);
            m_btnCoin.SetActive(true);
        }
    }

    // 所持金表示を更新する。
    private void SetCoinNum()
    {
        m_labelCoin.text = PresentName.GetQuantity(8, GameMng.Inst.PlayerInfo.Value.Coin, -1);
    }

	public string getItemQuantity(int num)
    { // 合体強化素材の所持数をゲット
        return PresentName.GetQuantity(2, num, -1);
    }

    public int getItemNum()
    { // 合体強化素材の所持数をゲット
		// Returns 0 when Init found no reset item, which makes onAbilityReset and DoReset fall
		// back to coins.
		if(m_abilityResetItem != null) {
			return m_abilityResetItem.Item_Count;
		}
		return 0;
    }

    public int getResetCostCoin()
    { // アビリティリセットの予備の金平糖価格
        return m_AR_ShopItem.coin;
    }

    /// <summary>
    /// Fills the six slot IDs and their unlock levels from the base card and its rarity row. A slot
    /// is shown only when its ID is above 0 and the card level has reached its unlock level. The
    /// first three shown slots whose IDs are in m_memoriedAbilityID start selected. Example: slot
    /// IDs [7, 12, 0, 30, 45, 50] with current IDs [12, 30, 45] at a high enough level give
    /// SelectedAbilityIndex [1, 3, 4], and slot 2 is shown as empty.
    /// </summary>
    void
    SetAbilityName()
    {
        List<int> lv = new List<int>();
        m_abilitySelectedNum = 0;

        m_AbilityId.Clear();
        m_AbilityId.Add(m_card.Card.BaseCard.Ability); // ラストスキルは内部IDでリスト格納
        m_AbilityId.Add(m_card.Card.BaseCard.Ability0);   // アビリティスキル0は内部ＩＤでリスト格納
        m_AbilityId.Add(m_card.Card.BaseCard.Ability1);   // アビリティスキル1は内部ＩＤでリスト格納
        m_AbilityId.Add(m_card.Card.BaseCard.Ability2);   // アビリティスキル2は内部ＩＤでリスト格納
        m_AbilityId.Add(m_card.Card.BaseCard.Ability3);   // アビリティスキル3は内部ＩＤでリスト格納
        m_AbilityId.Add(m_card.Card.BaseCard.Ability4);   // アビリティスキル4は内部ＩＤでリスト格納

        ZALDENEX.Net.Tm_card_rarity_list cardLv = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardRarityList((int)m_card.Rank);

        lv.Clear();
        lv.Add(1);                   // ラストスキルはレアリティを辿ることに依らずに付与される
        lv.Add(cardLv.level_ability_0);   // アビリティスキル0はレアリティ度合いの対応レベルで付与される
        lv.Add(cardLv.level_ability_1);   // アビリティスキル1はレアリティ度合いの対応レベルで付与される
        lv.Add(cardLv.level_ability_2);   // アビリティスキル2はレアリティ度合いの対応レベルで付与される
        lv.Add(cardLv.level_ability_3);   // アビリティスキル3はレアリティ度合いの対応レベルで付与される
        lv.Add(cardLv.level_ability_4);   // アビリティスキル4はレアリティ度合いの対応レベルで付与される

        for (int i = 0; i < m_AbilityId.Count; i++)
        {
            if (m_AbilitySelectButton[i] == null)
            {
                continue;
            }

            if (m_AbilityId[i] > 0 && lv[i] <= m_card.Level)
            {	// 現在表示するアビリティボタンにアビリティスキルが存在する際
                // 初期選択肢用の処理
                if (m_abilitySelectedNum < 3)
                {
                    int m;
                    for (m = 0; m < m_memoriedAbilityID.Length; m++)
                    {
                        if (m_memoriedAbilityID[m] == m_AbilityId[i])
                        {
                            is_abilitySelected[i] = true;
                            SelectedAbilityIndex[m_abilitySelectedNum] = i;
                            m_abilitySelectedNum++;
                            break;
                        }
                    }
                }

                // Detail buttons share the slot index, so only shown slots get an enabled info
                // button.
                m_detailAbilityButton[i].SetEnable(true);
                m_AbilitySelectButton[i].SetAbilityName(new AbilityInfo(m_AbilityId[i]));
            }
            else
            {	// 現在表示するアビリティボタンにアビリティスキルが存在しない際
                m_detailAbilityButton[i].SetEnable(false);
                m_AbilitySelectButton[i].SetAbilityName(null);
                m_AbilitySelectButton[i].AbilityName.text = "-----";
            }
        }
    }

    //タッチ選択したボタンの色を変更する関数
    void
    SetAbilityBtnColor()
    {
        // Selected slots get green text and background plus their selected marker; others get
        // white text on blue. Channels are divided by 256, so 255 gives about 0.996, not 1.
        for (int i = 0; i < m_AbilitySelectButton.Length; i++)
        {
            if (is_abilitySelected[i])
            {
                Color text_color = new Color(90f / 256f, 255f / 256f, 106f / 256f);
                Color bg_color = new Color(0f, 255f / 256f, 24f / 256f);

                m_AbilitySelectButton[i].ChangeAbirityNameColor(text_color);
                m_AbilitySelectButton[i].ChangeBackgroundColor(bg_color);

                m_textSelected[i].SetActive(true);
            }
            else
            {
                Color text_color = new Color(255f / 256f, 255f / 256f, 255f / 256f);
                Color bg_color = new Color(0f, 176f / 256f, 255f / 256f);

                m_AbilitySelectButton[i].ChangeAbirityNameColor(text_color);
                m_AbilitySelectButton[i].ChangeBackgroundColor(bg_color);

                m_textSelected[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// onAbility0 to onAbility5 are button callbacks mapping straight to slots 0-5.
    /// </summary>
    void
    onAbility0()
    {
        pushAbirityBtn(0);
    }

    void
    onAbility1()
    {
        pushAbirityBtn(1);
    }

    void
    onAbility2()
    {
        pushAbirityBtn(2);
    }

    void
    onAbility3()
    {
        pushAbirityBtn(3);
    }

    void
    onAbility4()
    {
        pushAbirityBtn(4);
    }

    void
    onAbility5()
    {
        pushAbirityBtn(5);
    }

    /// <summary>
    /// Toggles a slot: turning one on is refused once three are selected, but turning one off
    /// always works. The index list is then rebuilt in slot order with -1 for gaps, so click order
    /// is lost. Example: selecting slot 4 then slot 1 gives [1, 4, -1] and a count of 2.
    /// </summary>
    void
    pushAbirityBtn(int no)
    {
        //押したアビリティボタンが押されていない場合
        if (!is_abilitySelected[no])
        {
            //選択上限数に達していない場合のみ有効化
            if (m_abilitySelectedNum >= 3)
            {
                return;
            }
            is_abilitySelected[no] = true;
        }
        else
        {
            is_abilitySelected[no] = false;
        }

        // ボタンが押された or 解除された時に
        // 再度処理しなおして、３つ持っているＩＤを持つ
        // アビリティボタンのインデックスを保存する
        // （インデックスは、m_AbilityIdのインデックスと紐づく）
        for (int j = 0; j < 3; j++)
        {
            SelectedAbilityIndex[j] = -1;
        }
        m_abilitySelectedNum = 0;
        for(int i = 0; i < is_abilitySelected.Length; i ++){
            if(is_abilitySelected[i])
            {
                SelectedAbilityIndex[m_abilitySelectedNum] = i;
                m_abilitySelectedNum++;
                if(m_abilitySelectedNum == 3)
                {
                    break;
                }
            }
        }

        SetAbilityBtnColor();

    }

    /// <summary>
    /// Opens the info window for the slot's ID; m_AbilityId must already be filled by SetData.
    /// </summary>
    void
    DispAbility0()
    {
        DispAbilityViaID(m_AbilityId[0]);
    }

    void
    DispAbility1()
    {
        DispAbilityViaID(m_AbilityId[1]);
    }

    void
    DispAbility2()
    {
        DispAbilityViaID(m_AbilityId[2]);
    }

    void
    DispAbility3()
    {
        DispAbilityViaID(m_AbilityId[3]);
    }

    void
    DispAbility4()
    {
        DispAbilityViaID(m_AbilityId[4]);
    }

    void
    DispAbility5()
    {
        DispAbilityViaID(m_AbilityId[5]);
    }

    public void DispAbilityViaID(int AbilityID)
    {
        AbilityInfoWnd uiDlg = AbilityInfoWnd.Open(new AbilityInfo(AbilityID));
        uiDlg.DidClose += () =>
        {
        };
    }


    // 選択されたアビリティの内部IDを返す
    public int getSelectedAbilityId(int Index){

        // Index must be 0-2 and that entry must hold a slot number; the confirm window, which
        // calls this, is opened only once three are selected.
        return m_AbilityId[SelectedAbilityIndex[Index]];

    }
    
    /// <summary>
    /// Three checks run in order, and each failure ends with a popup: no item and too few coins,
    /// fewer than three selected, or a selection equal to the current set. Only if all pass does
    /// the confirm window open. Example: 0 items, 40 coins and a price of 50 lead to the shop
    /// prompt.
    /// </summary>
    void
    onAbilityReset()
    {
        // 金平糖も合体強化素材もない場合、金平糖郡用のポップアップを代わりに出し金平糖ショップにゆく
        if (getItemNum() <= 0 && GameMng.Inst.PlayerInfo.Value.Coin < getResetCostCoin())
        {
            string text = string.Format(Localization.instance.Get("SYSTEMPOP_DEDMAN_MIX_16"));

            Dialog_SystemYesNo dialogYN = Dialog_SystemYesNo.Open(text,true,true);
            dialogYN.DidYes += () =>{
                
                ScenePay.GoToScenePay(null);

                GameMng.Inst.ZombieMergeInfo.Mode = ZombieMergeDefine.EMode.eMerge;
				GameMng.Inst.ZombieMergeInfo.SubMode = ZombieMergeDefine.ESubMode.eReturn;

                dialogYN.Dispose();
              };
 
            dialogYN.DidNo += () =>{
                dialogYN.Dispose();
                return;
            };

            return;
        }

        // リセットしようとしているアビリティが３つ分選ばれていない
        if (m_abilitySelectedNum != 3)
        {
            string text = string.Format(Localization.instance.Get("SYSTEMPOP_DEDMAN_MIX_14"));
            
            Dialog_SystemOk dialog = Dialog_SystemOk.Open(text, true, true, true);
            dialog.DidOk += () =>
            {
                dialog.Dispose();
            };
            return;
        }

        // 選ばれているアビリティが元々持っているアビリティの組み合わせ(順列)と
        // 全く同じ場合
        int j;
        // Each selected ID is searched for in the current IDs, and j reaches 3 only if all three
        // are found. This is a membership test, so order does not matter: current [12, 30, 45]
        // with selected [30, 12, 45] is still rejected.
        for (j = 0; j < 3; j++)
        {
            int m;
            for (m = 0; m < m_memoriedAbilityID.Length; m++)
            {
                if (m_AbilityId[SelectedAbilityIndex[j]] ==
                    m_memoriedAbilityID[m])
                {
                    break;
                }
            }

            // 何かひとつでも非該当のアビリティの組み合わせがあった場合は
            // ポップアップ出してブレーク
            if (m == m_memoriedAbilityID.Length)
            {
                break;
            }
        }
        if (j == 3)
        {
            string text = string.Format(Localization.instance.Get("SYSTEMPOP_DEDMAN_MIX_15"));

            Dialog_SystemOk dialog = Dialog_SystemOk.Open(text, true, true, true);
            dialog.DidOk += () =>
            {
                dialog.Dispose();
            };
            return;
        }

        ZMEUIAbilityResetConfirmWnd Wnd = null;
        // DoReset is passed as the OK action, so it runs only when the confirm window's OK is
        // pressed; cancelling changes nothing.
        Wnd = ZMEUIAbilityResetConfirmWnd.Open(this, DoReset);
        Wnd.setDidClose(DoCloseConfirmWnd);
    }

    void
    DoCloseConfirmWnd()
    {
    }

    void
    DoReset()
    {
        // Each slot index is sent minus one, so slot 1 (ability 0) becomes 0 and slot 0 (the last
        // skill) becomes -1. For example, selection [1, 3, 4] is sent as [0, 2, 3].
        int[] AbilityIdx = new int[3];
        for (int i = 0; i < 3; i++)
        {
            AbilityIdx[i] = SelectedAbilityIndex[i] - 1;  // -1しているのはアビリティ追加，装備数など都合が色々あるので外部ＩＤを調整して送っている
        }

		int useItemFlg = 0;
        int useIndex = 0;
		// Payment is chosen again here by the same rule the confirm window used for its text: flag
		// 0 with the item's ItemIndex when an item is held, otherwise flag 1 with index 0.
		if(getItemNum() > 0)
		{ // 合体強化素材保持中
			useItemFlg  = 0;                     // 使用アイテム有り
            useIndex = m_abilityResetItem.ItemIndex;    // 指定アイテムの使用に必要な情報
		}else{
			// 金平糖使用場合
			useItemFlg = 1;                      // 使用アイテム無し
			useIndex   = 0;   
        }

        ZALDENEXNetManager.SharedInstance.NetAPI.Card.RequestCardAbilityReset
        (m_card.UniqueCardID, AbilityIdx, useItemFlg, useIndex, (bool success) => {
            
			// Only success gets feedback here; this callback shows nothing on failure.
			if (success)
			{
				// ここでポップアップ
				AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND3012);

				string text = string.Format(Localization.instance.Get("SYSTEMPOP_DEDMAN_MIX_13"));
				Dialog_SystemOk dialog = Dialog_SystemOk.Open(text, true, true, true);
				// On OK the card's ability IDs are reread, then item and coin labels refreshed, so
				// the next unchanged-set check compares against the new set; selection flags and
				// button colors are not redone.
				dialog.DidOk += () =>
				{
					// アビリティ再度ゲット
					m_memoriedAbilityID = m_card.Card.CardAbility.GetAbilityTempIdAry();
					dialog.Dispose();
					SetItemNum();
					SetCoinNum();
				};
			}
		});
    }
}
