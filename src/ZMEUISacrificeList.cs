using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// MUIScrificeListに表示するリストのアイテム部分
/// </summary>
public class MUIScrificeItem : MCView
{
	/// <summary>
	/// シーン
	/// </summary>
	SceneZombieMergeEmpower m_Scene;
	
	/// <summary>
	/// 初期化
	/// </summary>
	public void Init( SceneZombieMergeEmpower scene, CardInfo card, ItemIconAtlas atlas )
	{
		m_Scene = scene;
		
		// 各UIオブジェクトをリンク
		this.InitInternalLabel( false );
		this.InitInternalSprite();

		// 属性名
		this.Labels[ "attribute_name" ].text = card.BaseCard.Attr_Name;

		// カード名
		this.Labels[ "Name" ].text = card.BaseCard.Name;

		// カード名の切り方確認
		string[] nameSplit = this.Labels[ "Name" ].processedText.Split( '\n' );
		// If the label wrapped the name onto more than one line, only the first line is kept, its
		// last character is dropped, and "..." is added. This assumes the first line is not empty.
		if( nameSplit.Length > 1 )
		{
			// カード名の切り方が２行以上ならトリミングしてピリオドをつける
			this.Labels[ "Name" ].text = nameSplit[ 0 ].Substring( 0, nameSplit[ 0 ].Length - 1 ) + "...";
		}

		// 顔アイコン
		atlas.SetSprite( null, this.Sprites["Faceicon"], 1, card.BaseCard.TemplateID, CardResourceDefine.ESpriteType.eIcon );

		// 属性アイコン
		var attrApply = this.Sprites["attribute_icon"].gameObject.AddComponent<AttrIconLoadApply>();
		attrApply.ATTR = (int)card.BaseCard.Attr;

		// 装備中かどうか
		this.Sprites["Mark_Equip"].enabled = card.IsEquipped;
	}

	/// <summary>
	/// アイテム選択時の処理
	/// </summary>
	private void BtnOnSelect()
	{
		m_Scene.BtnMultiReSelect_OnClick();
	}
}

/// <summary>
/// 素材選択リスト
/// </summary>
public class MUIScrificeList : MCView, System.IDisposable
{
	SceneZombieMergeEmpower m_Scene;
	ItemIconAtlas m_Atlas = new ItemIconAtlas();
	
	/// <summary>
	/// 開く
	/// </summary>
	public static MUIScrificeList Open( SceneZombieMergeEmpower scene, MergeCardInfo[] card )
	{
		var go = UnityEngine.Object.Instantiate( MCSceneAssets.Load( "Merge/MUIScrificeList" ) ) as GameObject;
		var list = go.AddComponent<MUIScrificeList>();
		
		list.Init( scene, card );
		
		return list;
	}
	
	/// <summary>
	/// 破棄
	/// </summary>
	public static void Close()
	{
		// At most one list is expected. Close finds whatever instance exists, so CreateList closes
		// before opening to avoid stacking lists.
		MUIScrificeList list = UnityEngine.Object.FindObjectOfType( typeof( MUIScrificeList ) ) as MUIScrificeList;
		if( list == null )
		{
			return;
		}
		
		list.Dispose();
	}
	
	/// <summary>
	/// 破棄
	/// </summary>
	public void Dispose()
	{
		// The atlas is owned by the list and shared by all its items, so it is released together
		// with the list.
		m_Atlas.Dispose();
		UnityEngine.Object.Destroy( this.gameObject );
	}

	/// <summary>
	/// 初期化
	/// </summary>
	private	void	Init( SceneZombieMergeEmpower scene, MergeCardInfo[] card )
	{
		// cardがnullなら処理しない

		if ( card == null )
		{
			return;
		}

		m_Scene = scene;

		List<CardInfo> cardList = new List<CardInfo>();
		
		// 犠牲カードか判定してリストを作る
		foreach( var c in card )
		{
			// Only cards that hold data and are marked for deletion, which are the sacrifices, are
			// listed.
			if( c.IsNoData || c.IsDelete == false )
			{
				continue;
			}

			cardList.Add( c.Card );
		}

		// リスト作成
		CreateList( cardList.ToArray() );
	}
	
	/// <summary>
	/// リスト生成
	/// </summary>
	private	void CreateList( CardInfo[] card )
	{
		// UiDraggablePanelとUIGridの取得
		UIDraggablePanel	panel		= this.GetComponentInChildren<UIDraggablePanel>();
		UIGrid				grid		= this.GetComponentInChildren<UIGrid>();
		
		// プレハブの読み込み
		GameObject prefab = MCSceneAssets.Load( "Merge/SacrificeList" ) as GameObject;
		GameObject go = null;
		
		for( int i = 0; i < card.Length; ++i )
		{
			// 生成
			go = GameObject.Instantiate( prefab ) as GameObject;
			
			// 親の設定
			go.transform.parent = grid.transform;
			
			// 位置の初期化
			go.transform.localScale		= Vector3.one;
			go.transform.localPosition	= Vector3.zero;

			// 名前の設定
			go.name = i.ToString();

			// 各アイテムに情報セット
			go.AddComponent<MUIScrificeItem>().Init( m_Scene, card[i], m_Atlas );

			// チュートリアル中は押下不可
			go.GetComponent<UIButton>().isEnabled = TutorialMng.Inst.IsEnd;
		}

		// リスポジション
		grid.sorted = true;
		grid.Reposition();

		// リポジション
		panel.ResetPosition();
	}
}

/// <summary>
/// 犠牲素材選択UI
/// </summary>
public class ZMEUISacrificeList : MCView
{
	/// <summary>
	/// ボタン名
	/// </summary>
	private const string BTN_NAME_SELECT = "Select";
	private const string BTN_NAME_SINGLE = "Single";
	private const string BTN_NAME_MULTI = "Multi";

	/// <summary>
	/// カーソル(カード)
	/// </summary>
	[SerializeField]
	private MarkScaingGear _MarkGear = null;

	/// <summary>
	/// カーソル(素材選択ボタン)
	/// </summary>
	public PSP2CursorBase	CursorExec = null;

	/// <summary>
	/// カーソル(単体選択ボタン)
	/// </summary>
	public PSP2CursorBase	CursorSelectSingle = null;

	/// <summary>
	/// カーソル(複数選択ボタン)
	/// </summary>
	public PSP2CursorBase	CursorSelectMulti = null;

	/// <summary>
	/// 単体選択時のカーソル
	/// </summary>
	public PSP2CursorBase	CursorSingleCard = null;

	/// <summary>
	/// 複数選択時のカーソル
	/// </summary>
	public UIPSP2KeyMessage	CursorDecideSelectMulti = null;

	/// <summary>
	/// 再誕実行ボタンのカーソル
	/// </summary>
	public PSP2CursorBase	CursorExecReDeath = null;

	/// <summary>
	/// シーンへの参照
	/// </summary>
	private SceneZombieMergeEmpower m_Scene = null;

	/// <summary>
	/// 初期化フラグ
	/// </summary>
	private bool			m_Init = false;

	/// <summary>
	/// 単体選択ボタンのオブジェクト
	/// </summary>
	private GameObject		m_SingleSelect = null;

	/// <summary>
	/// 複数選択ボタンのオブジェクト
	/// </summary>
	private GameObject		m_MultiSelect = null;

	/// <summary>
	/// 大きいカード
	/// </summary>
	private GameObject		m_Card_L = null;

	/// <summary>
	/// 大きいカードのテクスチャ
	/// </summary>
	private GameObject		m_CardL_Tex = null;

	/// <summary>
	/// 小さいカードのテクスチャ
	/// </summary>
	private GameObject		m_CardS_Tex = null;

	/// <summary>
	/// 再誕アイコン
	/// </summary>
	private GameObject		m_IconReDeath = null;

	/// <summary>
	/// 矢印
	/// </summary>
	private UISprite		m_UISprite_MargeArrow = null;

	/// <summary>
	/// 犠牲に使われる数
	/// </summary>
	private UILabel			m_UILabel_Num = null;

	/// <summary>
	/// レベルMAX表示フラグ
	/// </summary>
	private bool			m_IsLevelMax = false;

	/// <summary>
	/// <para>初期化</para>
	/// <para>インスペクターから値をセットできないため、こちらで代わりにセットする</para>
	/// </summary>
	/// <param name="scene"> シーン</param>
	public void Init( SceneZombieMergeEmpower scene )
	{
		// Init runs only once. Repeat calls would add duplicate EditCardTex components and button
		// messages.
		if( this.m_Init == true )
		{
			return;
		}

		// デフォルト値(直接入ってないやつ始め)
		this.m_Scene = scene;
		// These objects are looked up by scene name and child path. A missing one throws here.
		this.m_Card_L = GameObject.Find( "Card_L" );
		this.m_UISprite_MargeArrow = GameObject.Find( "MargeArrow" ).gameObject.GetComponent<UISprite>();
		this.m_CardS_Tex = transform.FindChild( "Card_Dummy_S" ).gameObject;
		this.m_IconReDeath = transform.FindChild( "Icon_ReDeath" ).gameObject;
		this.m_UILabel_Num = transform.FindChild( "num" ).gameObject.GetComponent<UILabel>();
		
		// 直接入ってないやつ終り

		// 単体選択ボタンセレクト
		GameObject		tmpObj;

		tmpObj	= transform.FindChild( "SingleSelect" ).gameObject;
		this.m_SingleSelect	= tmpObj;
		
		// クリックした時にイベントが連動するように調整（GameObjで渡す事により、自身のscriptを設定してキャラをclick状態に）
		tmpObj = transform.FindChild("SingleSelect/Button").gameObject;
		// Clicks on the child button are sent to this object's Btn_Single or Btn_Multi.
		UtilBtn.AttachBtnMes( tmpObj, this.gameObject, "Btn_Single");
		
		// 複数選択ボタンセレクト
		tmpObj	= transform.FindChild( "MultiSelect" ).gameObject;
		this.m_MultiSelect	= tmpObj;
		
		// クリックした時にイベントが連動するように調整（GameObjで渡す事により、自身のscriptを設定してキャラをclick状態に）
		tmpObj = transform.FindChild("MultiSelect/Button").gameObject;
		UtilBtn.AttachBtnMes(tmpObj, this.gameObject, "Btn_Multi");

		// 大カードのテクスチャセレクト
		tmpObj = this.m_Card_L.transform.FindChild( "Card_Dummy_L" ).gameObject;
		this.m_CardL_Tex = tmpObj;

		// テクスチャの設定
		this.m_CardL_Tex.AddComponent<EditCardTex>();
		this.m_CardS_Tex.AddComponent<EditCardTex>();

		// ボタンの状態を設定する
		this.UpdateButton();

		// 初期化完了
		this.m_Init = true;    // 初期化完了
    }

	/// <summary>
	/// 大きいカードの表示非表示設定
	/// </summary>
	/// <param name="disp"> 表示/非表示 </param>
	public void SetDisp( bool disp )
	{
		this.m_Card_L.SetActive( disp );
		this.m_UISprite_MargeArrow.enabled = disp;

		this.gameObject.SetActive( disp );
	}

	/// <summary>
	/// サクリファイスリスト中の元カードの表示非表示設定
	/// </summary>
	/// <param name="disp"> 表示/非表示 </param>
	public void SetDispSacrificeCard( bool disp )
	{
		// サクリファイスリスト中の元カードの表示非表示を設定
		this.m_CardS_Tex.gameObject.SetActive( disp );
		this._MarkGear.gameObject.SetActive(disp);
	}

	/// <summary>
	/// ボタンの当たり判定制御。PSP2用レベルMAXでボタン無くす
	/// </summary>
	/// <param name="isLevelMax"> レベルMAXならtrue </param>

	public void SetButton( bool isLevelMax )
	{
		m_IsLevelMax = isLevelMax;
	}

	/// <summary>
	/// 素材選択-単体/複数選択ボタンの表示非表示設定
	/// </summary>
	/// <param name="disp"> 表示/非表示 </param>
	public void SetDispSelect( bool disp )
	{
		// ゲームオブジェト表示
		this.m_SingleSelect.SetActive( disp );
		this.m_MultiSelect.SetActive( disp );
	}

	/// <summary>
	/// リストの作成
	/// </summary>
	/// <param name="mergeCardAry"> cardオブジェクト配列 </param>
	public void CreateList( MergeCardInfo[] mergeCardAry ) 
	{
		MUIScrificeList.Close();
		MUIScrificeList.Open( this.m_Scene, mergeCardAry );
	}

	/// <summary>
	/// リストの破棄
	/// </summary>
	public void DeleteList()
	{
		MUIScrificeList.Close();
	}

	/// <summary>
	/// 犠牲に使われる数の表示非表示設定
	/// </summary>
	/// <param name="disp"> 表示/非表示 </param>
	public void SetNumber( bool disp, int number = 0 )
	{
		//犠牲に使われる数設定
		this.m_UILabel_Num.text = number.ToString();
		this.m_UILabel_Num.enabled = disp;
	}

	/// <summary>
	/// <para> 犠牲カードのテクスチャ設定 </para>
	/// </summary>
	public void SetSacrificeCardTexture(MergeCardInfo card, bool bLarge)
	{
		UISprite sprite		= null;
		EditCardTex editTex	= null;
		
		// 大きいカードか？
		sprite = this.GetUISprite( bLarge ? this.m_CardL_Tex : this.m_CardS_Tex );
		editTex	= this.GetEditCardTex( bLarge ? this.m_CardL_Tex : this.m_CardS_Tex );
        editTex.LoadToSetAtlas(CardResourceDefine.ESpriteType.eCard,
                               CardResources.GetPrefabPath(card.BaseCardID),
                               ref sprite,
                               CardResources.GetResourceData(card.BaseCardID).GetSlicedName(CardResourceDefine.ESpriteType.eCard));

		// The rebirth icon and gear mark apply only to the small card. The large card always hides
		// the icon.
		if(!bLarge)
		{
			// 再誕カウント
			if (card.ReincarnateCount == 0)
			{
				this.m_IconReDeath.SetActive(false);
			}
			else 
			{
				this.m_IconReDeath.SetActive(true);
			}

			this._MarkGear.setGearIcon(card.Card,false);
		}
		else
		{
			this.m_IconReDeath.SetActive( false );
		}
	}
	/// <summary>
	/// 犠牲カードのテクスチャ設定（複数選択）
	/// </summary>
	public void SetSacrificeCardTextureS(MergeCardInfo[] cd) 
	{
		// Every card marked for deletion is written to the same small card, so the last marked
		// card is the one that stays shown.
		for( int i = 0; i < cd.Length; i++ )
		{
			if( cd[ i ].IsDelete == false )
			{
				continue;
			}
			// テクスチャのセット
			this.SetSacrificeCardTexture(cd[i],false);
		
		}
	}
	
	/// <summary>
	/// 更新処理
	/// </summary>
	void Update()
	{
		// 初期化が終わっていなければ処理しない
		if( this.m_Init == false )
		{
			return;
		}

		// ボタンの状態を設定する
		this.UpdateButton();
	}

	/// <summary>
	/// UISpriteの取得
	/// </summary>
	/// <param name="obj"></param>
	/// <returns></returns>
	private UISprite GetUISprite( GameObject obj )
	{
		return obj.GetComponent<UISprite>();
	}

	/// <summary>
	/// GetEditCardTexの取得
	/// </summary>
	/// <param name="obj"></param>
	/// <returns></returns>
	private EditCardTex GetEditCardTex( GameObject obj )
	{
		return obj.GetComponent<EditCardTex>();
	}

	/// <summary>
	/// ボタンの状態を更新する
	/// </summary>
	private void UpdateButton()
	{
		// チュートリアル中のボタン状態の処理
		if( TutorialMng.Inst.IsEnd == false )
		{
			// 犠牲素材選択ボタンが使用できるタイミングか調べる。
			if( TutorialMng.Inst.IsDone( TutorialDefine.ETutorialEvent.eSacrificeSelect ) == false )
			{
				// 使用できないならボタン非有効
				this.SetEnableButton( false );
			}
			else
			{
				// 使用できる場合はボタンを調整
				this.SetEnableTutorial();
			}
		}
		// レベルMAXならボタン停止しておく
		else if( m_IsLevelMax )
		{
			this.SetEnableButton( false );
		}
		// 通常時
		else
		{
			this.SetEnableButton( true );
		}
	}

	/// <summary>
	/// ボタンを有効にするかを設定する
	/// </summary>
	/// <param name="isEnable"> ボタンを有効にさせるかどうかのフラグ </param>
	private void SetEnableButton( bool isEnable )
	{
		// スクリプト内のUIButtonの取得
		UIButton[]	buttons	= this.GetComponentsInChildren<UIButton>();

		// All child buttons are switched together. The gray background is applied only where a
		// "Background" child with a sliced sprite exists.
		foreach( UIButton button in buttons )
		{
			// ボタンを編集する
			button.isEnabled					= isEnable;
			Transform			childSprite		= button.transform.FindChild( "Background" );
			if( childSprite != null )
			{
				UISlicedSprite		slicedSprite	= childSprite.GetComponent<UISlicedSprite>();
				if( slicedSprite != null )
				{
					slicedSprite.spriteName			= isEnable ? "button_Thick" : "Button_Thick_Gray";
				}
			}
		}
	}

	/// <summary>
	/// チュートリアル中のボタンを有効にするかを設定する
	/// </summary>
	private void SetEnableTutorial()
	{
		// 複数選択の方だけ有効にするためのもの
		UIButton		button	= this.transform.FindChild( "MultiSelect/Button" ).gameObject.GetComponent<UIButton>();
		// During the tutorial, only the multi-select button is enabled. The others keep their last
		// state, which is disabled when the sacrifice select step has not been done.
		button.isEnabled				= true;

		// ボタンの背景を調整する
		UISlicedSprite	sprite	= this.transform.FindChild( "MultiSelect/Button" + "/Background" ).gameObject.GetComponent<UISlicedSprite>();
		sprite.spriteName		= "button_Thick";
	}
	/// <summary>
	/// 単体選択ボタン押下時の処理
	/// </summary>
	private void	Btn_Single()
	{
		// 選択方法ごとに初期化を行う
		this.m_Scene.BtnSacrificeSingle_OnClick();
	}

	/// <summary>
    /// 複数選択ボタン押下時の処理
    /// </summary>
	private void	Btn_Multi()
	{
		// 選択方法ごとに初期化を行う
		this.m_Scene.BtnSacrificeMulti_OnClick();
	}
}
