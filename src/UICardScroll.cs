/*
 * Wraps a card-picking scroll list in a window that slides in and out, optionally paired with a
 * one-sided status panel. Open loads and instantiates the prefab, adds this component, and runs
 * Init. Init finds the inner scroll, wires its callbacks, and records the prefab tween's start and
 * end points. In and Out replay that tween in either direction; its finish message lands in onEnd,
 * which raises DidEnd. Dispose and the static Close tear down the scroll, the status panel and the
 * object, and OnDestroy calls the shared card-asset loader.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// カードスクロール・その他UIのラッパー.
/// </summary>
public class UICardScroll : MCView, IDisposable
{
	/// <summary>
	/// データ(int.カード固有ID)の決定を通知する.
	/// </summary>
	public Action<int> DidSelect;
	
	/// <summary>
	/// すべての処理を終了したことを通知する.
	/// </summary>
	public Action DidEnd;
	
	/// <summary>
	/// ステータスを開くモード.
	/// </summary>
    public MUIStatus UIStatusL { get; private set; }
    public bool isBase = false;
	
	/// <summary>
	/// Set only in Init, so every method that touches it needs an instance created through Open.
	/// </summary>
	private AJUICardScroll m_Scroll;
	/// <summary>
	/// Holds the hidden position (eOut) and the shown position (eIn). Both are read from the
	/// prefab's tween once in Init, so In and Out can overwrite the tween's from/to and still swap
	/// back.
	/// </summary>
	private Vector3[] m_Pos = new Vector3[(Int32)EMove.eNum];
	
	/// <summary>
	/// 種類.
	/// </summary>
	private enum EMove : int
	{
		eOut,	// 非表示位置への移動.
		eIn,	// 表示位置への移動.
		/// <summary>
		/// Only counts the entries, and is used to size m_Pos.
		/// </summary>
		eNum
	}

    public void setNoDispGear(bool flag)
    {
        m_Scroll.NoDispGear = flag;
    }
    public void setAllDeck(bool flag)
    {
        m_Scroll.isAllDeck = flag;
    }

    public AJUICardScroll getAJUICardScroll()
    {
        return m_Scroll;
    }

	/// <summary>
	/// 開く.
	/// </summary>
	/// <returns>自インスタンス.</returns>
	public static UICardScroll	Open(Int32 uniqueId = -1, PlayerDeckInfo.EDeckType type = PlayerDeckInfo.EDeckType.eField, Int32 keyLayerID = 20, Boolean withMUIStatus = true , bool NoDispGear = false)
	{
		// The component is added at runtime rather than being part of the prefab, so Open is the
		// only shown path that leaves it initialised.
		GameObject	obj = GameObject.Instantiate(MCSceneAssets.Load("Azito/CardSelect/UICardSelect")) as GameObject;
		UICardScroll	result = obj.AddComponent<UICardScroll>();
		result.Init(uniqueId, type, keyLayerID, withMUIStatus , NoDispGear);
		return result;
	}
	
	private void Init(Int32 uniqueId, PlayerDeckInfo.EDeckType type, Int32 keyLayerID, Boolean withMUIStatus , bool NoDispGear)
	{
        m_Scroll = transform.GetComponentInChildren<AJUICardScroll>();
		
		if (true == withMUIStatus)
		{
            // OnDestroy calls LockGCCollect again with true. That call runs whether or not this
            // branch did.
            ZALDENEXApp.SharedInstance.CardAssets.LockGCCollect(new bool[]{false,true,true,true});
			// ステータス.
			// ゲートを通らなくても開けるように、独自に片側一覧UIを開く.
			UIStatusL = MUIStatus.OpenL(false);
			// Each focus change reported by the scroll is wrapped in a MergeCardInfo and pushed to
			// the status panel. Without withMUIStatus this hook is left unset.
			m_Scroll.DidUpdate = (info) =>
			{
				UIStatusL.SetDataL(new MergeCardInfo(info));
			};
		}
		
		// The list is built from the player's full card array. uniqueId, deck type, layer and gear
		// flag are passed through unchanged.
		m_Scroll.Init(GameMng.Inst.PlayerInfo.Card.GetCardAry(), uniqueId, type, keyLayerID , NoDispGear);
		// Translates the scroll's parameterless selection event into DidSelect, carrying the
		// scroll's current UniqueCardId.
		m_Scroll.AJUICardScrollDidSelect = () =>
		{
			if (null != DidSelect)
			{
				DidSelect(m_Scroll.UniqueCardId);
			}
		};
		
		// The tween's from/to as authored in the prefab are taken as the hidden and shown
		// positions. Editing them in the prefab moves both In and Out.
		TweenPosition	dsc_move = transform.GetComponentInChildren<TweenPosition>();
		m_Pos[(Int32) EMove.eOut] = dsc_move.from;			// 入力値.
		m_Pos[(Int32) EMove.eIn]  = dsc_move.to;	// 入力値.
	}
	
	/// <summary>
	/// 閉じる.
	/// </summary>
	public static void	Close()
	{
        // Acts on whichever UICardScroll the scene search returns first, and does nothing when
        // none exists.
        UICardScroll find = UnityEngine.Object.FindObjectOfType(typeof(UICardScroll)) as UICardScroll;
        if (null == find)
        {
            return;
        }
        find.Dispose();
    }
	
	public void Dispose()
	{
		m_Scroll.Dispose();
        // Runs even when Open was called with withMUIStatus false.
        MUIStatus.Close(null);
		
		// The callbacks are cleared before Destroy, so a tween finishing late cannot reach the
		// caller through onEnd.
		DidSelect = null;
		DidEnd = null;
		
		GameObject.Destroy(gameObject);
	}
	
	/// <summary>
	/// モードに応じた表示位置で開始させる.
	/// </summary>
	public void SetDisp(Boolean disp)
	{
		gameObject.SetActive(disp);
		MarkScaingText[]	texts = transform.GetComponentsInChildren<MarkScaingText>();
		for (Int32 i = 0; i < texts.Length; ++i)
		{
			texts[i].alpha = 0.0f;
			texts[i].gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// 入る.
	/// </summary>
	public void In()
	{
		TweenPosition	move = transform.GetComponentInChildren<TweenPosition>();
		move.enabled = true;
		
		// Entering waits 0.2 s. Out uses no delay.
		move.delay = 0.2f;
		move.from = m_Pos[(Int32)EMove.eOut];		// 入力値.
		move.to   = m_Pos[(Int32)EMove.eIn];		// 入力値.
		// Reset before Play restarts from the newly assigned from position, instead of continuing
		// from wherever the last run stopped.
		move.Reset();
		move.Play(true);
		// Delivered by method name, so renaming onEnd silently stops DidEnd from firing.
		move.callWhenFinished = "onEnd";
		
		// The panel's BoxCollider stays on for the length of the tween and is switched off again
		// in onEnd.
		transform.GetComponentInChildren<UIPanel>().GetComponent<BoxCollider>().enabled = true;
	}
	
	/// <summary>
	/// 出る.
	/// </summary>
	public void Out()
	{
		TweenPosition	move = transform.GetComponentInChildren<TweenPosition>();
		move.enabled = true;
		
		move.delay = 0.0f;
		move.from = m_Pos[(Int32)EMove.eIn];			// 入力値.
		move.to   = m_Pos[(Int32)EMove.eOut];		// 入力値.
		move.Reset();
		move.Play(true);
		move.callWhenFinished = "onEnd";
		
		transform.GetComponentInChildren<UIPanel>().GetComponent<BoxCollider>().enabled = true;
		
		// 片側一覧UIを閉じる.
		MUIStatus.Close(move);
	}

    /// <summary>
    /// ZALDENEXApp may already be gone during shutdown, hence the null check before the asset calls.
    /// </summary>
    override protected void OnDestroy()
    {
        var appControl = ZALDENEXApp.SharedInstance;
        if (null != appControl)
        {
            // Runs on every destruction of this object, including the Dispose path, as long as the
            // app instance still exists.
            appControl.CardAssets.StopLoad();
            appControl.CardAssets.LockGCCollect(true);
        }
        base.OnDestroy();
    }
	
	/// <summary>
	/// TweenPositionの終了処理.
	/// </summary>
	private void onEnd()
	{
		// Reached after both In and Out, so DidEnd cannot tell which direction finished.
		if (null != DidEnd)
		{
			DidEnd();
		}
		
		transform.GetComponentInChildren<UIPanel>().GetComponent<BoxCollider>().enabled = false;
	}
}
