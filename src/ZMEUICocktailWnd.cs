/*
 * A popup for choosing how many of one cocktail to use on a card; it reports the count through
 * DidOk or a cancel through DidCancel. Open instantiates the window prefab, and Init fills the
 * labels and attaches a Dialog_DispAction that plays the open and close. Buttons stay off until
 * the open finishes. From then on, Update sets Add, Sub and OK every frame from m_Num, m_MaxNum,
 * the card's limit flag and the remaining room. Dispose closes through the dialog, whose close
 * callback destroys the object.
 */
using System;
using UnityEngine;

public class ZMEUICocktailWnd : MCView, IDisposable
{
    #region Events

    public Action<int> DidOk;               // カクテル使用数
    public Action DidCancel;                // キャンセルした

    #endregion

    #region Members

    private int m_MaxNum;                   // Max保持できるカクテルの数
    private int m_Num;                      // カクテル使用数
    private int m_MaxRest;					// Max寄生できる
    private bool m_isClose;                 // ポップアップを閉じる
    private bool m_isTutorial;               //チュートリアル中

    //Tutorial Icon
    private GameObject m_IconAdd;          // 上下矢印アイコン　カクテルボタン
    private GameObject m_IconExec;          // 上下矢印アイコン　カクテルOKボタン

    private CardCocktailLimit m_Cocktail;   //取得したアイテム

    #endregion

    #region Open / Close

    public static ZMEUICocktailWnd Open(int num, CardCocktailLimit cocktail)
    {
        var obj = Instantiate(MCSceneAssets.Load("Azito/Cocktail/UICocktailUseWnd")) as GameObject;
        // GetComponent rather than AddComponent, so the prefab must already carry this component.
        var com = obj.GetComponent<ZMEUICocktailWnd>();
        com.Init(num, cocktail);
        return com;
    }

    public static void Close()
    {
        var com = FindObjectOfType(typeof(ZMEUICocktailWnd)) as ZMEUICocktailWnd;
        if (com == null)
        {
            return;
        }
        com.Dispose();
    }

    #endregion

    #region Interface

    public void Dispose()
    {
        Dialog_DispAction dialog = gameObject.GetComponent<Dialog_DispAction>();
        dialog.Close();
    }

    #endregion

    #region Initiailize

    private void Init(int num, CardCocktailLimit cocktail)
    {
        m_isTutorial = !TutorialMng.Inst.IsEnd;

        if (m_isTutorial)
        {
            var panel = transform.FindChild("Anchor/Panel").gameObject;
            //Icon 生成　親子付け
            m_IconAdd = Instantiate(MCSceneAssets.Load("Azito/Cocktail/Icon_Triangle_CocktailButton")) as GameObject;
            m_IconExec = Instantiate(MCSceneAssets.Load("Azito/Cocktail/Icon_Triangle_CocktailOKButton")) as GameObject;
            ParentChild.MakeParentChild(panel, m_IconAdd);
            ParentChild.MakeParentChild(panel, m_IconExec);
            // Only the add arrow shows at first; TutorialUpdate switches between the two arrows
            // afterwards.
            m_IconExec.SetActive(false);
        }

        m_Cocktail = cocktail;
        m_MaxNum = num;
        // Room left before any cocktail is used; IsEnableOK measures against it.
        m_MaxRest = m_Cocktail.GetRest(0);

        InitInternalLabel(false);
        InitInternalButton(false);

        Labels["Label_ItemName"].text = string.Format(Localization.Localize("CARD_COCKTAIL_USE_000"), m_Cocktail.Info.Name);
        // m_Num is still 0 here, so the counter starts at 0 of m_MaxNum and OK starts disabled.
        UpdateNumDisp(m_Num);

        foreach (var button in Buttons.Values)
        {
            button.SetEnable(false);
        }

        var dialog = gameObject.AddComponent<Dialog_DispAction>();
        dialog.Init(transform.FindChild("Anchor/Panel/Popup_CocktailNum").gameObject);
        dialog.DidOpen = () =>
        {
            foreach (var button in Buttons.Values)
            {
                button.SetEnable(true);
            }
        };
        // Destruction waits for the close to finish, which is why Dispose closes the dialog
        // instead of destroying directly.
        dialog.DidClose = () =>
        {
            Destroy();
        };
        dialog.Open();
    }

    private void Destroy()
    {
        // DidOk is dropped so no late call reaches the old handler.
        DidOk = null;
        UnityEngine.Object.Destroy(gameObject);
    }

    protected override void OnDestroy()
    {
    }

    #endregion

    #region Unity Methods

    private void Update()
    {
        if (m_isClose)
        {
            return;
        }
        TutorialUpdate();

        // Add also stops once the card's limit flag is set, even below m_MaxNum.
        Buttons["Button_Add"].GetComponent<UIButton>().isEnabled = (m_Num < m_MaxNum && !m_Cocktail.isLimit);
        Buttons["Button_Sub"].GetComponent<UIButton>().isEnabled = (m_Num > 0);
        Buttons["Button_OK"].GetComponent<UIButton>().isEnabled = IsEnableOK();
    }

    #endregion

    #region Methods

    private void UpdateNumDisp(int num)
    {
        Labels["Label_Info"].text = m_Cocktail.Info.Description + "\n" + string.Format(Localization.Localize("CARD_COCKTAIL_USE_001"), m_Cocktail.GetRest(num));
        Labels["Num_Label"].text = string.Format("{0}/{1}", num, m_MaxNum);
    }

    /// <summary>
    /// Allows at most one use that goes past the room left. Example: RiseVal 5 and m_MaxRest 12.
    /// Three uses give 15-12=3, which is not above 5, so OK is enabled. Four uses give 20-12=8,
    /// which is above 5, so OK is disabled.
    /// </summary>
    private bool IsEnableOK()
    {
        if (m_Num <= 0)
            return false;
        int totalVal = m_Cocktail.Info.RiseVal * m_Num;
        if (totalVal - m_MaxRest > m_Cocktail.Info.RiseVal)
            return false;
        return true;
    }

    private void TutorialUpdate()
    {
        if (!m_isTutorial)
        {
            return;
        }

        if (m_Num < m_MaxNum && !m_Cocktail.isLimit)
        {
            //有効なら表示
            if (m_IconAdd != null && m_IconExec != null)
            {
                m_IconAdd.SetActive(true);
                m_IconExec.SetActive(false);
            }
        }
        else
        {
            if (m_IconAdd != null && m_IconExec != null)
            {
                m_IconAdd.SetActive(false);
                m_IconExec.SetActive(true);
            }
        }
        // Cancel is forced off every frame during the tutorial, overriding the enable from
        // DidOpen.
        Buttons["Button_Cancel"].GetComponent<UIButton>().isEnabled = false;
    }

    private void onAdd()
    {
        if (m_Num >= m_MaxNum)
        {
            return;
        }
        UpdateNumDisp(++m_Num);
    }

    private void onSub()
    {
        if (m_Num <= 0)
        {
            return;
        }
        UpdateNumDisp(--m_Num);
    }

    private void onOk()
    {
        // DidOk fires from the tutorial manager's callback rather than directly.
        TutorialMng.Inst.RequestPlayerIncrementTutorial( () =>
        {
            if (DidOk != null)
            {
                DidOk(m_Num);
            }
        });



        // All buttons go off at once, and m_isClose stops Update, which would otherwise re-enable
        // them next frame. The window itself stays until Dispose is called.
        var buttons = transform.GetComponentsInChildren<UIButton>();
        foreach (var button in buttons)
        {
            button.isEnabled = false;
        }

        m_isClose = true;
    }

    private void onCancel()
    {
        PSP2KeyInput.SetCurrentCursor(null);
        // DidCancel fires at most once, since it is cleared after the call.
        Dispose();
        if (DidCancel != null)
        {
            DidCancel();
            DidCancel = null;
        }
    }

    private void btv()
    {
        // Same work as the DidOpen handler set in Init.
        foreach (var button in Buttons.Values)
        {
            button.SetEnable(true);
        }
    }

    private void btw()
    {
        // Same work as the DidClose handler set in Init.
        Destroy();
    }

    #endregion
}
