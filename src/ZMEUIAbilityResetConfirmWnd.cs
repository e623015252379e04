/*
 * Confirmation dialog opened from ZMEUIAbilityReset.onAbilityReset, showing the payment text and
 * the three chosen abilities, all read through the parent's getters. The payment text names an
 * item count of 1 when a reset item is held, or else the coin price. Its buttons stay disabled
 * until the open animation finishes. OK runs the reset action, then the close action, then
 * animates out and destroys itself; Cancel skips the reset action.
 */
using System;
using UnityEngine;

public class ZMEUIAbilityResetConfirmWnd : MCView, IDisposable
{
    /// <summary>
    /// Both are assigned with = in Init and setDidClose, so each holds one handler, replaced by any
    /// later assignment.
    /// </summary>
    public event Action     m_DidResetGo;
    public event Action     m_DidClose;

    ZMEUIAbilityReset       m_UIAbilityReset;

    [SerializeField]
    private UILabel         m_mainText;

    [SerializeField]
    private AbilityInfoBtn[] m_detailAbilityButton;   // 必要となるアビリティボタン３つ分

    [SerializeField]
    private GameObject      m_btnOk;

    public static
    ZMEUIAbilityResetConfirmWnd Open(ZMEUIAbilityReset UIAbilityReset, Action didResetGo)
    {
        GameObject assetObj = MCSceneAssets.Load("MergeEmpower/UI_AbilityResetConfirmWnd");
        GameObject inst = Instantiate(assetObj) as GameObject;
        ZMEUIAbilityResetConfirmWnd dialog = inst.GetComponent<ZMEUIAbilityResetConfirmWnd>();
        dialog.Init(UIAbilityReset, didResetGo);
        return dialog;
    }

	public static void
    Close()
    {
        ZMEUIAbilityResetConfirmWnd inst = FindObjectOfType(typeof(ZMEUIAbilityResetConfirmWnd)) as ZMEUIAbilityResetConfirmWnd;
        if(inst == null)
        {
            return;
        }
        inst.Dispose();
    }

	public void
    Dispose()
    {
        // Starts the close animation; the GameObject is destroyed from its DidClose callback, not
        // here.
        Dialog_DispAction dispAct = gameObject.GetComponent<Dialog_DispAction>();
		dispAct.Close();
		dispAct.DidClose = () => {
			Destroy(gameObject);
		};
    }

	private
    void
    Init(ZMEUIAbilityReset UIAbilityReset, Action didResetGo)
    {
		InitInternalButton();

        // 誤爆を避ける
        foreach(var btn in Buttons.Values)
        {
            btn.SetEnable(false);
        }

		{
			Dialog_DispAction dispAct = gameObject.AddComponent<Dialog_DispAction>();
			dispAct.Init(transform.FindChild("Anchor/Panel").gameObject);

			dispAct.DidOpen = () =>{
				// 誤爆チェック終わり
				foreach(var btn in Buttons.Values)
				{
					btn.SetEnable(true);
				}
			};
			dispAct.Open();
		}
      
        m_DidResetGo    = didResetGo;
        m_UIAbilityReset = UIAbilityReset;


        if (m_UIAbilityReset.getItemNum() > 0)
        {
            string itemName = Localization.instance.Get("ITEM_NAME_20100000"); // アビリティリセットの予備
            // Formats the fixed quantity 1, not the number held.
            string numAbilityResetItem = m_UIAbilityReset.getItemQuantity(1);
            m_mainText.text = string.Format(Localization.instance.Get("SYSTEMPOP_DEDMAN_MIX_12b"), itemName, numAbilityResetItem);
        }
        else
        {
            string itemName = Localization.instance.Get("COMMON_TYPE_RAREMETAL");
            string needCoin = m_UIAbilityReset.getResetCostCoin().ToString();
            m_mainText.text = string.Format(Localization.instance.Get("SYSTEMPOP_DEDMAN_MIX_12c"), itemName, needCoin);
        }
        // Needs three detail buttons and all three selection entries filled, which the parent
        // ensures before opening this window.
        for (int i = 0; i < 3; i++)
        {
            m_detailAbilityButton[i].SetAbilityName(new AbilityInfo
                                        (m_UIAbilityReset.getSelectedAbilityId(i)));
        }
    }

    /// <summary>
    /// onAbility1 to onAbility3 show selection entries 0-2 through the parent's info window.
    /// </summary>
    void
    onAbility1()
    {
        m_UIAbilityReset.DispAbilityViaID(m_UIAbilityReset.getSelectedAbilityId(0));
    }

    void
    onAbility2()
    {
        m_UIAbilityReset.DispAbilityViaID(m_UIAbilityReset.getSelectedAbilityId(1));
    }

    void
    onAbility3()
    {
        m_UIAbilityReset.DispAbilityViaID(m_UIAbilityReset.getSelectedAbilityId(2));
    }

    void
    onOk()
    {
        // The reset action runs before the close action.
        if (m_DidResetGo != null) { m_DidResetGo(); }
        if (m_DidClose != null) { m_DidClose(); }
        Dispose();
    }

    void
    onCancel()
    {
        if (m_DidClose != null) { m_DidClose(); }
        Dispose();
    }

    public void setDidClose(Action didClose)
    {
        m_DidClose = didClose;
    }
}
