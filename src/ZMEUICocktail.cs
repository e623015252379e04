/*
 * Builds the scrollable cocktail list for one card and relays a tap on any entry to DidEnter with
 * that entry's CocktailInfo. Open loads the list prefab, attaches this component and runs Init,
 * which starts the icon atlas. The list is filled from the player's cocktail inventory inside the
 * atlas callback. CreateList makes one panel per owned cocktail under the grid, and SetDelegate
 * forwards each panel's event. Close and Dispose release the atlas, drop subscribers and destroy
 * the object.
 */
using System;
using System.Linq;
using UnityEngine;

public class ZMEUICocktail : MCView, IDisposable
{
    #region Events

    public Action<CocktailInfo> DidEnter;

    #endregion

    #region Members

    private CardInfo m_Card;
    private ItemIconAtlas m_Atlas = new ItemIconAtlas();

    #endregion

    #region Open / Close

    public static ZMEUICocktail Open(CardInfo card)
    {
        var cockTail = Instantiate(MCSceneAssets.Load("Azito/Cocktail/UICocktailList")) as GameObject;
        var com = cockTail.AddComponent<ZMEUICocktail>();
        com.Init(card);
        return com;
    }

    public static void Close()
    {
        // Finds an open list anywhere in the scene, so no reference is needed; if none is open it
        // simply returns.
        var com = FindObjectOfType(typeof(ZMEUICocktail)) as ZMEUICocktail;
        if (com == null)
        {
            return;
        }
        com.Dispose();
    }

    #endregion

    #region Inherit Methods

    public void Dispose()
    {
        m_Atlas.Dispose();
        DidEnter = null;
        Destroy(gameObject);
    }

    #endregion

    #region Initialize

    private void Init(CardInfo card)
    {
        m_Card = card;
        // Panels are built only inside this callback, so they exist once the atlas is ready rather
        // than when Open returns.
        m_Atlas.Init(() =>
        {
            CreateList(GameMng.Inst.PlayerInfo.Value.Item.Cocktail);
        });

        // Swaps the tween's ends and leaves it stopped. StartAnim swaps them back, so together
        // they play the tween in the prefab's own direction. Each further StartAnim call flips the
        // direction again.
        var move = transform.GetComponentInChildren<TweenPosition>();
        var work = move.from;
        move.from = move.to;
        move.to = work;
        
        move.enabled = false;
        move.Reset();
    }

    public void StartAnim()
    {
        // Returns if there is no tween; otherwise it restarts the tween from its beginning and
        // plays it forward.
        var move = transform.GetComponentInChildren<TweenPosition>();
        if (move == null)
        {
            return;
        }
        var work = move.to;
        move.to = move.from;
        move.from = work;

        move.Reset();
        move.enabled = true;
        move.Play(true);
    }

    private void CreateList(PlayerCocktailInfo info)
    {
        if (info == null)
        {
            return;
        }
        var grid = transform.GetComponentInChildren<UIGrid>();
        var list = transform.GetComponentInChildren<UIDraggablePanel>();
        var art = MCSceneAssets.Load("Azito/Cocktail/CocktailPanelB");

        var count = 0;
        var isButtonDisable = false;
        for (var i = 0; i < info.GetCocktailNum(); i++)
        {
            var cocktail = info.GetCocktail(count);
            
            var chilled = Instantiate(art) as GameObject;
            chilled.transform.parent = grid.transform;
            chilled.transform.localScale = Vector3.one;
            chilled.transform.localPosition = Vector3.zero;
            // Two-digit names keep name order equal to index order for the first 100 entries,
            // which matters because the grid is sorted before Reposition.
            chilled.name = count.ToString("00");

            var item = chilled.AddComponent<AJUICocktailPanel>();
            // Each panel receives the card, its cocktail, the owned count for that template and
            // the shared atlas.
            item.Init(m_Card, cocktail, info.GetCnt(cocktail.TemplateID), m_Atlas, true);

            //チュートリアル対応 押せなくする
            item.gameObject.GetComponent<UIButton>().enabled = !isButtonDisable;
            item.gameObject.GetComponent<UIButtonMessage>().enabled = !isButtonDisable;
            item.gameObject.GetComponent<UIButtonColor>().enabled = !isButtonDisable;
            item.gameObject.GetComponent<UIButtonScale>().enabled = !isButtonDisable;

            SetDelegate(item);
            count++;
        }
        grid.sorted = true;
        grid.Reposition();
        list.ResetPosition();

        InitPSP2Cursor();
    }

    private void InitPSP2Cursor(int startLocation = -1)
    {
    }

    public void UdpateList()
    {
    }
    #endregion

    #region Methods

    /// <summary>
    /// 各ゲームオブジェクトのイベント
    /// </summary>
    private void SetDelegate(AJUICocktailPanel com)
    {
        // The lambda captures this panel and reads DidEnter only when tapped, so a handler
        // assigned after Open still gets the call.
        com.DidEnter += () =>
        {
            if (DidEnter != null)
            {
                DidEnter(com.Info);
            }
        };
    }

    #endregion
}
