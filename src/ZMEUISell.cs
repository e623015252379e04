using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 売却UI
/// </summary>
public class ZMEUISell : MCView
{
	/// <summary>
	/// 決定ボタン
	/// </summary>
	[SerializeField]
	private UIButton	m_Btn = null;

	/// <summary>
	/// 初期化フラグ
	/// </summary>
	private bool		m_Init = false;

	/// <summary>
	/// ポップアップフラグ
	/// </summary>
	private bool		m_Open = false;

	/// <summary>
	/// 装備中カードの判定
	/// </summary>
	private bool		m_IsEquipCard = false;

	// 装備カードの判定済みフラグ
	private bool		m_IsFirstEquipCheck = false;

	/// <summary>
	/// シーンへの参照
	/// </summary>
	private SceneZombieMergeEmpower m_Scene = null;

	/// <summary>
	/// 所有金
	/// </summary>
	private int			m_PocketMoney = 0;

	/// <summary>
	/// 売却金
	/// </summary>
	private int			m_TtlSellMoney = 0;

	/// <summary>
	/// ポップアップを開いているか
	/// </summary>
	public bool IsPopUpOpen
	{
		get { return this.m_Open; }
	}
	/// <summary>
	/// 初期化処理
	/// </summary>
	public void Init()
	{
		// 既に初期化されていれば処理終了
		if( m_Init == true )
		{
			return;
		}

	    // 各UIオブジェクトをリンク
		this.InitInternalLabel( false );
		this.InitInternalSprite();

		// ラベルテキストを初期化
		this.Labels[ "Num_Money" ].text = "0";
		this.Labels[ "Num_Cost" ].text = "0";

		// 初期化
		this.m_PocketMoney = 0;

		// 初期化
		this.m_TtlSellMoney = 0;

		// sceneへの参照を取得する
		this.m_Scene = GameMng.Inst.ThisScene<SceneZombieMergeEmpower>();

		// ポップアップは閉じた状態
		this.m_Open = false;

		// 売却処理で、装備カードのチェック状態
		this.m_IsFirstEquipCheck = ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag( ZALDENEX.ETutorial.eCardSellWithEquip );

		// 初期化完了
		m_Init = true;
	}

	/// <summary>
	/// 表示非表示を設定する
	/// </summary>
	/// <param name='isDisp'>
	/// 表示状態
	/// </param>
	public void SetDisplay( bool isDisp )
	{
		this.gameObject.SetActive( isDisp );
	}
    
	/// <summary>
	/// ボタンを表示非表示を設定する
	/// </summary>
	public void SetBtnDisplay( bool isDisp )
	{
		this.m_Btn.gameObject.SetActive( isDisp );
	}

	/// <summary>
	/// ボタン状態をセットする
	/// </summary>
	/// <param name='isEnable'>
	/// 有効状態
	/// </param>
	public void SetBtnEnable( bool isEnable )
	{
		this.m_Btn.SetEnable( isEnable );
		this.Sprites["Background"].spriteName = isEnable ? "button_Thick" : "Button_Thick_Gray";
	}

	/// <summary>
	/// ポップアップを表示非表示を設定する
	/// </summary>
	/// <param name='isEnable'>
	/// 表示状態
	/// </param>
	public void SetPopup( bool isEnable, MergeCardInfo[] mergeCardAry = null )
	{
		// 閉じる
		if( isEnable == false )
		{
			ZMEUISellWnd.Close();

			// ポップアップを開いているフラグ
			this.m_Open = false;

			return;
		}
		
		// 見た目用データ
		List<MergeCardInfo> l_cards = new List<MergeCardInfo>();

		// 装備中カードの判定をやり直す
		this.m_IsEquipCard = false;

		// cardの設定
		if( mergeCardAry != null )
		{
			foreach( var card in mergeCardAry )
			{
				if( card.IsDelete == false )
				{
					continue;
				}

				// 装備中カードのチェック
				this.m_IsEquipCard |= card.Card.IsEquipped;

				// 売却予定だったら追加する
				l_cards.Add( card );
			}
		}

		//売却画面ポップアップにデータ渡し
		ZMEUISellWnd l_wnd = ZMEUISellWnd.Open( l_cards.ToArray(), ExecSellOK, ExecSellCancel );
		
		// ポップアップを開いているフラグ
		this.m_Open = true;
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		// 初期化が完了していない場合は処理しない
		if( m_Init == false )
		{
			return;
		}
		
		// 売却金の状態を設定する
		this.SetSellMoney();

		// 決定ボタンの状態を設定する
		this.SetOKButton();
	}

	/// <summary>
	/// 売却金の状態をセットする
	/// </summary>
	private void SetSellMoney()
	{
		// 合成カードデッキ（コストデータセット）を取得
		MergeCardDeck mergeCardDeck = m_Scene.GetMergeCardDeck();
		
		// 所持金
		this.m_PocketMoney = GameMng.Inst.PlayerInfo.Value.GP;

		// 売却金設定
		this.m_TtlSellMoney = mergeCardDeck.GetTtlSellMoney();

		// 所持金を表示する
		this.Labels[ "Num_Money" ].text = this.m_PocketMoney.ToString();
		
		// 売却金を表示する
		this.Labels[ "Num_Cost" ].text = this.m_TtlSellMoney.ToString();
	}

	/// <summary>
	/// 決定ボタンの状態をセットする
	/// </summary>
	private void SetOKButton()
	{
		// ボタンの有効化
		this.SetBtnEnable( ( this.m_TtlSellMoney > 0 ) );
	}

	/// <summary>
	/// 売却ポップアップの「はい」のボタンが押されたとき
	/// </summary>
	private void ExecSellOK()
	{
		// The warning is shown only until it is first confirmed. The sale runs only from DidOk, so
		// dismissing the dialog any other way does not sell.
		if( this.m_IsFirstEquipCheck == false && this.m_IsEquipCard == true ) 
		{
			// 装備中カード売却の確認ダイアログを開く
			Dialog_SystemOk l_dialog = Dialog_SystemOk.Open("SYSTEMPOP_DEDMAN_BUY_02", true, true, true );
			l_dialog.DidOk += () => 
			{
				// チェックボタン確認済みに変更
				ZALDENEXApp.SharedInstance.LocalData.Tutorial.SetFlag(ZALDENEX.ETutorial.eCardSellWithEquip);
				this.m_IsFirstEquipCheck = true;
				l_dialog.Dispose();

				// カードの売却処理を行う
				this.m_Scene.BtnSellYes_OnClick();
			};
		}
		else 
		{
			// カードの売却処理を行う
			this.m_Scene.BtnSellYes_OnClick();
		}
	}

	/// <summary>
	/// 売却ポップアップの「キャンセル」のボタンが押されたとき
	/// </summary>
	private void ExecSellCancel()
	{
		this.m_Scene.BtnSellCancel_OnClick();
	}

	/// <summary>
	/// 決定ボタンを押した時の処理
	/// </summary>
	private void onOk()
	{
		// 売却ポップアップを開くフラグをセット
		this.m_Scene.BtnSellOK_OnClick();
	}
}
