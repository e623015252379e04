/*
 * Shoulder-button switching along chains of linked tabs: in Update an unfocused tab takes focus
 * from a focused neighbour by sending OnClick to its button, and each focus change makes the other
 * tabs ignore input for IGNORE_TIME_INTERVAL, so one press moves one step.
 */
using System.Collections.Generic;
using ZALDENEX.PSP2;
using UnityEngine;
using System.Collections;



/// <summary>
/// コライダー付きでタブ的な挙動をするやつ
/// </summary>
public class UIPSP2TabSwitch : MonoBehaviour
{
	// ** 定数

	// 操作不能になる時間
	const float IGNORE_TIME_INTERVAL = 0.4f;


	// ** 変数
	[SerializeField]
	UIButtonMessage TargetButtonMessage;

	[SerializeField]
	UIPSP2TabSwitch LinkObjectLeftShoulder;

	[SerializeField]
	UIPSP2TabSwitch LinkObjectRightShoulder;

	[SerializeField]
	public int LayerID;

	[SerializeField]
	public PSP2CheckLayerIDType CheckLayerIDType;

	[SerializeField]
	public bool IsStartCursor;

	/// <summary>
	/// Only unfocused tabs react to input in Update, so the focused tab never moves focus itself.
	/// </summary>
	bool isFocus;

	BoxCollider boxCollider;

	bool isIgnore;


	/// <summary>
	/// 外部からフォーカスをセットする
	/// </summary>
	public void SetFocus()
	{
		isFocus = true;
		// Clears focus on every other tab in both directions and blocks their input; this tab gets
		// no ignore time.
		foreach( UIPSP2TabSwitch s in GetAllLinker(this) )
		{
			s.isFocus = false;
			SetIgnoreTime(s);
		}
	}

	void Awake()
	{
		// デバッグ変数解放
		boxCollider = null;

		// 参照切れた
		Destroy(this);
	}

	void IgnoreEnd()
	{
		isIgnore = false;
	}

	void Update()
	{
		// そういうフレーム
		if( isFocus ){ return; }

		// 入力できないフレーム
		if( isIgnore ){ return; }

		// レイヤーチェック
		if( CheckLayerIDType == PSP2CheckLayerIDType.HI )
		{
			// HI mode accepts any current layer at or below LayerID; other modes need an exact
			// match.
			if( PSP2KeyInput.CurrentLayerID > this.LayerID )
			{
				// レイヤーの優先順位が
				return;
			}
		}
		else
		{
			if( PSP2KeyInput.CurrentLayerID != this.LayerID )
			{
				// 現在のレイヤーが一致しない
				return;
			}
		}

		// 左移動
		if( PSP2KeyInput.GetKeyButtonTrigger(PSP2KeyInput.ButtonName.LeftShoulder) )
		{
			// Example: with A's right link set to B and B focused, LeftShoulder makes A take focus
			// from B.
			if( null != LinkObjectRightShoulder && LinkObjectRightShoulder.isFocus )
			{
				// フォーカスの遷移
				SetFocus( LinkObjectRightShoulder, this );
			}
		}
		// 右移動
		else if( PSP2KeyInput.GetKeyButtonTrigger(PSP2KeyInput.ButtonName.RightShoulder) )
		{
			if( null != LinkObjectLeftShoulder && LinkObjectLeftShoulder.isFocus )
			{
				// フォーカスの遷移
				SetFocus( LinkObjectLeftShoulder, this );
			}
		}
	}

	/// <summary>
	/// Focus on newFocus is set only when the OnClick message reaches a tab's OnClick, which calls
	/// SetFocus().
	/// </summary>
	void SetFocus( UIPSP2TabSwitch oldFocus, UIPSP2TabSwitch newFocus )
	{
		if( null == newFocus || !CheckEnable(newFocus) )
		{
			// おちさせないよ
			return;
		}

		// フォーカス変更
		oldFocus.isFocus = false;
		foreach( UIPSP2TabSwitch s in GetAllLinker(this) )
		{
			SetIgnoreTime(s);
		}

		// クリック相当の挙動
		newFocus.TargetButtonMessage.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver );
	}

	// 入力できない時間
	static void SetIgnoreTime( UIPSP2TabSwitch s )
	{
		s.isIgnore = true;

		// キャンセルしてからやり直し
		s.CancelInvoke("IgnoreEnd");
		// Cancelling first restarts the 0.4 s window on repeated calls instead of letting an older
		// timer end it early.
		s.Invoke( "IgnoreEnd", IGNORE_TIME_INTERVAL );
	}

	// 遷移できるかどうか
	static bool CheckEnable( UIPSP2TabSwitch target )
	{
		// Fills missing references lazily; a missing collider does not block, but a disabled
		// collider or an inactive button does.
		if( null == target.TargetButtonMessage )
		{
			// オブジェクトを取る
			target.TargetButtonMessage = target.GetComponent<UIButtonMessage>();
		}
		if( null == target.boxCollider && null != target.TargetButtonMessage )
		{
			// オブジェクトを取る
			target.boxCollider = target.TargetButtonMessage.GetComponent<BoxCollider>();
		}

		if( null != target.boxCollider && !target.boxCollider.enabled )
		{
			// オフ
			return false;
		}

		if( null == target.TargetButtonMessage || !target.TargetButtonMessage.gameObject.activeInHierarchy )
		{
			// オフ
			return false;
		}

		return true;
	}

	void OnClick()
	{
		this.SetFocus();
	}


	/// <summary>
	/// Yields the right chain then the left chain, excluding target; each walk stops only at a null
	/// link.
	/// </summary>
	static IEnumerable<UIPSP2TabSwitch> GetAllLinker( UIPSP2TabSwitch target )
	{
		if( null == target )
		{
			// 死亡
			yield break;
		}

		// たどっている途中のリンク先
		UIPSP2TabSwitch linker;

		// 右回り
		linker = target.LinkObjectRightShoulder;
		while( null != linker )
		{
			yield return linker;

			linker = linker.LinkObjectRightShoulder;
		}

		// 左回り
		linker = target.LinkObjectLeftShoulder;
		while( null != linker )
		{
			yield return linker;

			linker = linker.LinkObjectLeftShoulder;
		}
	}

}
