/*
 * Coordinates using cocktails on a card in the SceneZombieMergeEmpower scene. It opens the list
 * and reacts to the cocktail chosen there. A stat cocktail opens ZMEUICocktailWnd to pick a count,
 * and the OK passes that count to the scene's onCocktailSend. An ability cocktail goes through
 * SetAbiPopup's checks and confirm dialogs to onCocktailAbiSend. The last chosen index and count
 * are kept for the scene to read, and UpdateList refreshes or removes one entry. Init must run
 * first, since both send paths use the scene it caches.
 */
using System;
using System.Linq;
using UnityEngine;

public class ZMEUICocktailList
{
    #region Members

    private SceneZombieMergeEmpower m_Scene;
    private int m_SelectIndex;
    private ZMEUICocktail m_cocktail;

    // 選択肢
    private int m_UseNum = 1;

    #endregion

    // ========================================================================
    /// <summary>
    /// 初期化処理
    /// </summary>
    public void Init()
    {
        m_Scene = GameMng.Inst.ThisScene<SceneZombieMergeEmpower>();
        m_UseNum = 1;

        m_SelectIndex = 0;

        // Closes any list and count window left open from before.
        SetDisp(false);
        SetPopup(false);
    }

    // ========================================================================
    /// <summary>
    /// 表示状態設定
    /// </summary>
	public void SetDisp(bool disp)
    {
        // Only hiding does anything; showing is left to CreateList.
        if (!disp)
        {
            DeleteList();
        }
    }

    // ========================================================================
    /// <summary>
    /// 能力値UP
    /// </summary>
    public void SetDispEmPowerNum(CocktailDefine.EStatus status, int riseVal, Action didEnd)
    {
        // Same rule as in the animation: no rise means no display and no didEnd call.
        if (riseVal <= 0)
        {
            return;
        }

        // Needs a ZMEUICocktailAnim in the scene that has already run its Init.
        var view = UnityEngine.Object.FindObjectOfType(typeof(ZMEUICocktailAnim)) as ZMEUICocktailAnim;
        view.SetDispEmPowerNum(status, riseVal, () =>
        {
            didEnd();
        });
    }

    // ========================================================================
    /// <summary>
    /// ポップアップ表示状態設定
    /// </summary>
    public void SetPopup(bool isEnable, CardInfo card = null, CocktailInfo cocktailInfo = null)
    {
        // Closing ignores card and cocktailInfo, but opening needs both.
        if (!isEnable)
        {
            ZMEUICocktailWnd.Close();
            return;
        }

        // 何個使うか聞くほうを出す
        var com = ZMEUICocktailWnd.Open(cocktailInfo.Number, new CardCocktailLimit(card, cocktailInfo));
        // The window closes before the send, and m_UseNum keeps the count for GetUseNum. After the
        // send completes, input is blocked and the list's UdpateList runs one second later. Invoke
        // looks that method up by its name string, so renaming it silently breaks the call.
        com.DidOk = (num) =>
        {
            m_UseNum = num;
            com.Dispose();
            // カクテルを使うサーバー通信
            m_Scene.onCocktailSend(num, cocktailInfo, () =>
            {
                // 通信終了時コールバック

                // 1.3秒間コントローラ操作を止める
                PSP2KeyInput.BlockInputFor(1.3f, false);
                // リスト更新
                m_cocktail.Invoke("UdpateList", 1.0f);
            });
        };
    }

    // ========================================================================
    /// <summary>
    /// 選択番号の取得
    /// </summary>
    public int GetSelectNum()
    {
        // ItemIndex of the last tapped cocktail; 0 after Init.
        return m_SelectIndex;
    }

    // ========================================================================
    /// <summary>
    /// 使用数取得
    /// </summary>
    public int GetUseNum()
    {
        // Last count confirmed in the count window; 1 after Init.
        return m_UseNum;
    }

    // ========================================================================
    /// <summary>
    /// リスト表示
    /// </summary>
    public void CreateList(CardInfo card, bool isAnim = false)
    {
        // Only one list is kept, so any previous list is disposed before the new one opens.
        if (m_cocktail != null)
        {
            m_cocktail.Dispose();
        }

        m_cocktail = ZMEUICocktail.Open(card);
        // Ability cocktails skip the count window and go to the checks in SetAbiPopup; every other
        // status opens the count window for this card.
        m_cocktail.DidEnter = info =>
        {
            // 選択したカクテルを保存
            m_SelectIndex = info.ItemIndex;
            // 能力開放時の処理
            if (info.Status == CocktailDefine.EStatus.eAbility)
            {
                SetAbiPopup(card, info);
            }
            else
            {
                SetPopup(true, card, info);
                // チュートリアル中の場合カクテル使用のアイコンを非表示
                TutorialIconDisabled();
            }
        };

        if (isAnim)
        {
            m_cocktail.StartAnim();
        }
    }

    // ========================================================================
    /// <summary>
    /// リスト更新
    /// </summary>
    public void UpdateList(CocktailInfo info)
    {
        if (m_cocktail == null)
        {
            return;
        }

        // Every panel's button display is reset first, then only the panel whose Info equals info
        // is changed.
        var grid = m_cocktail.transform.GetComponentInChildren<UIGrid>();
        var items = grid.transform.GetComponentsInChildren<AJUICocktailPanel>();
        foreach (var item in items)
        {
            item.UpdateButtonDisp(true);
        }

        // First throws when no panel matches, so info must be one of the listed objects, compared
        // with ==.
        var currItem = items.First(t => t.Info == info);
        if (info.Number > 0)
        {
            currItem.UpdateNumber(info.Number);
        }
        else
        {
            // With none left, the panel is disposed and detached at once, so the Reposition that
            // follows lays out the grid without it.
            currItem.Dispose();
            currItem.gameObject.transform.parent = null;
            grid.Reposition();
        }
    }

    // ========================================================================
    /// <summary>
    /// リスト破棄処理
    /// </summary>
    public void DeleteList()
    {
        ZMEUICocktail.Close();
    }

    // ========================================================================
    /// <summary>
    /// 特殊能力解放確認ポップアップ設定
    /// </summary>
    private void SetAbiPopup(CardInfo card, CocktailInfo info)
    {

        // 同属性か確認
        if (card.BaseCard.Attr != info.Attribute && info.Attribute != GameDefine.EAttr.None)
        {
            // The checks run in order and stop at the first hit. A cocktail with an attribute
            // other than None must match the card's base attribute; otherwise only an OK dialog is
            // shown.
            var dialog = Dialog_SystemOk.Open("SYSTEMPOP_DEDMAN_MIX_08", true, true, true);
            dialog.DidOk += () =>
            {
                dialog.Dispose();
            };
            return;
        }
        else if (this.IsAlreadyLearn(card.CardAbility, info.RiseVal))
        {
            // 同じ特殊能力を持っているかの確認
            var dialog = Dialog_SystemOk.Open("SYSTEMPOP_DEDMAN_MIX_09", true, true, true);
            dialog.DidOk += () =>
            {
                dialog.Dispose();
            };
            return;
        }
        else if (card.CardAbility.GetAbilityNum() >= 3)
        {
            // A card holding 3 or more abilities gets this confirm and sends true. Otherwise the
            // send flag is false and the dialog shows the item name, as for a card with 2
            // abilities, none of them matching.
            var dialog = Dialog_SystemYesNo.Open("SYSTEMPOP_DEDMAN_MIX_04", true, true, false);
            dialog.DidYes += () =>
            {
                dialog.Dispose();
                m_Scene.onCocktailAbiSend(true, info);
            };
            dialog.DidNo += () =>
            {
                dialog.Dispose();
            };
        }
        else
        {
            string itemName = LocalizeName.ItemInfo(info.TemplateID);
            var dialog = Dialog_SystemYesNo.Open("SYSTEMPOP_DEDMAN_MIX_07", true, true, false);
            dialog.Format(itemName);
            dialog.DidYes += () =>
            {
                dialog.Dispose();
                m_Scene.onCocktailAbiSend(false,info);
            };
            dialog.DidNo += () =>
            {
                dialog.Dispose();
            };
        }
    }

    // ========================================================================
    /// <summary>
    /// 特殊能力を習得しているかをチェック
    /// </summary>
    private bool IsAlreadyLearn(CardAbilityInfo info, int templeteID)
    {
        // Here the ability cocktail's RiseVal is searched for as a template ID; a card with no
        // abilities gives false.
        for (int i = 0; i < info.GetAbilityNum(); ++i)
        {
            if (templeteID == info.GetAbility(i).TemplateID)
            {
                //習得済み
                return true;
            }
        }
        return false;
    }

    // ========================================================================
    /// <summary>
    /// チュートリアルアイコンの非表示
    /// </summary>
    private void TutorialIconDisabled()
    {
        // Acts only during the tutorial, where a ZMEUITutorial must be in the scene.
        if (TutorialMng.Inst.IsEnd)
        {
            return;
        }

        var ui = UnityEngine.Object.FindObjectOfType(typeof(ZMEUITutorial)) as ZMEUITutorial;

        ui.DispIconSelectCockTail(false);
    }
}
