/*
 * Runs the equipment-list screen and hands control back to the caller when it closes.
 * OpenEquipment stores the finish callback, opens the list screen and points the infobar's back
 * button at BtnReturn on this object. OnLoadAtlas keeps the atlas the screen reports. BtnReturn
 * reloads equipment data, fades out, then passes that atlas to the stored callback. Dispose
 * restores the infobar and destroys the screen, so it must follow an OpenEquipment call. Inst is
 * set in Awake and cleared in OnDestroy.
 */
using UnityEngine;
using System;

public class CEquipmentController : MonoBehaviour
{
	//---
	public const int BACK_BUTTON_LAYER_ID = 30; // 装備一覧のバックボタンのレイヤー.
	/// <summary>
	/// Each of these is shown or hidden together by SetActive.
	/// </summary>
	[SerializeField] private GameObject[] _HideObject = null;	// 装備一覧表示中に非表示にするオブジェクト一覧.

	//---
	public static CEquipmentController Inst { get; private set; }

	/// <summary>
	/// Set by OpenEquipment and called from BtnReturn with m_LoadedAtlas once the fade-out ends.
	/// </summary>
	private Action<UIAtlas> m_DidEnd = null;

	//---
	private UIEquipmentController m_EquipmentCont = null; // 装備一覧画面.
	private UIAtlas m_LoadedAtlas = null; // 読み込んだアトラス.
	
	//---
	public void Init() { }

	//--- Method

	/// <summary>
	/// 装備一覧画面の終了処理
	/// </summary>
	public void Dispose(GameObject obj, string funcionName, string recentMessage)
	{
		// Hands the infobar back button to the given object and method, then shows the given
		// message.
		UIInfobar.SharedInstance.SetBntFunction(obj, funcionName);
		UIInfobar.SharedInstance.SetInformation(recentMessage, true);

		// 装備一覧画面を破棄する
		Destroy(m_EquipmentCont.gameObject);
		// Cleared so a later Dispose without a new OpenEquipment finds no screen to destroy.
		m_EquipmentCont = null;

	}

	/// <summary>
	/// 装備一覧画面を開く
	/// </summary>
	/// <param name="basedCard"></param>
	public void OpenEquipment(CardInfo basedCard, Action<UIAtlas> didEnd)
	{
		m_DidEnd = didEnd;

		//--- 装備一覧画面を開く.
		m_EquipmentCont = UIEquipmentController.Open(basedCard, OnLoadAtlas);

		// The infobar back button now calls BtnReturn on this object.
		UIInfobar.SharedInstance.SetBntFunction(base.gameObject, "BtnReturn");
		UIInfobar.SharedInstance.SetInformation("RECENT_FIX_MESSAGE_042", true);
	}

	public void SetActive(bool isActive)
	{
		foreach (GameObject go in this._HideObject) { go.SetActive(isActive); }
	}

	/// <summary>
	/// 戻るボタン押下時の処理
	/// </summary>
	public void BtnReturn()
	{
		//--- 装備情報の再取得をリクエスト
		GameMng.Inst.PlayerInfo.Equip.ReqReading(
			(success) =>
			{
				// If the reload fails the screen stays open and no fade starts.
				if (!success) return;

				//--- フェードアウト後に終了を通知する
				GraphicsMng.Inst.Fade.Out(0.3f);
				// With no finish callback the screen fades back in, so it is not left faded out.
				GraphicsMng.Inst.Fade.DidEnd = () => {
					if (m_DidEnd != null) m_DidEnd(m_LoadedAtlas);
					else                  GraphicsMng.Inst.Fade.In(0.3f);
				};
			}
		);

	}

	//---

	//--- Foundation Methods
	private void		Awake()
	{
		// Only one instance is reachable through Inst; the last one to wake replaces any earlier
		// one.
		Inst = this;
	}

	// インスタンス削除
	private void OnDestroy()
	{
		Inst = null;
	}

	//---
	private void		Start()
	{
	}

	//---
	private void		Update()
	{
	}

	//--- Custom Methods
	private void OnLoadAtlas(UIAtlas loadedAtlas)
	{
		// Stored for BtnReturn, which passes it to the finish callback.
		m_LoadedAtlas = loadedAtlas;
	}

}
