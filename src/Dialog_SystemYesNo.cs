using UnityEngine;
using System;

/// <summary>
/// Dialog_SystemYesNo
/// </summary>
public class Dialog_SystemYesNo : IDialog_System {
	public enum ButtonType {
		Yes = 0,
		No,
		Cheer,
		Buy,
		EquipLimit,
	}

	[SerializeField]
	private GameObject	LabelObject;
	[SerializeField]
	private GameObject	Coin;
	[SerializeField]
	private GameObject	num_coin;
	[SerializeField]
	private GameObject	Button_Yes;
	[SerializeField]
	private GameObject	Button_No;
	[SerializeField]
	private GameObject	Button_Cheer;
	[SerializeField]
	private GameObject	BackGround;
	[SerializeField]
	private GameObject	RootScale;
	[SerializeField]
	private GameObject	Button_Buy;
	[SerializeField]
	private GameObject	Button_Close;
	[SerializeField]
	private GameObject	Button_GearDisposal;
	[SerializeField]
	private GameObject	Button_GearMerge;

#if !UNITY_EDITOR && UNITY_PSP2
	[SerializeField]
	private UIDraggablePanel	_lblRoot;
#endif // !UNITY_EDITOR && UNITY_PSP2

	public static bool Exists{get;private set;}

	public event Action DidYes;
	public event Action DidNo;
	public event Action	OnDestroyEvent;

    public static Dialog_SystemYesNo Open(string message="", bool isKey = true,bool isBG = true, bool isEndcode = false) {
        
        // NowLoadingを見えなくする
        View_NowLoading.SharedInstance.ForceVisibleOff();

        var obj = Instantiate(MCSceneAssets.Load("Common/Dialog/Dialog_SystemYesNo")) as GameObject;
        var script = obj.GetComponent<Dialog_SystemYesNo>();
		script.Init(message, isKey,isBG, isEndcode);

        return script;
    }
	
	public override void Dispose() {
		if( isClose == true )	return;
		isClose = true;
		Dialog_DispAction obj = transform.gameObject.GetComponent<Dialog_DispAction>();
		obj.Close();
	}


	public void Init(string message,bool isKey, bool isBG, bool isEndcode = false ) {
		Init ();
		
		// 背景あるなし
		BackGround.SetActive( isBG );

		//喝ボタンは裏に隠しておく
		Button_Cheer.SetActive( false );
		
		Button_Buy.SetActive( false );
		Button_Close.SetActive( false );

		Coin.SetActive( false );

		// エスケープ
		message = message.Replace( "\\n", "\n" );

		// 内部ボタンを初期化
		InitInternalButton( false );
		// PSP2用のカーソルGameObjectを生成
		InitInternalPSP2Cursor();


		if( isEndcode) {
			LabelObject.GetComponent<UILabel>().supportEncoding 	= isEndcode;
		}


		if( isKey == false ) {
			LabelObject.GetComponent<UILabel>().text = message;

		} else { 
			// 内部ラベルを初期化
			InitInternalLabel(true);
			// ラベルを設定する
			UILocalize label		= LabelObject.GetComponent<UILocalize>();
			label.key				= message;
			label.Localize();
		}

		// 開く演出を生成
		var act = transform.gameObject.GetComponent<Dialog_DispAction>();
		act.Init( RootScale );
		act.DidOpen				= () => { 
			Buttons[ "Button_No" ].SetEnable( true );
			Buttons[ "Button_Yes" ].SetEnable( true );
		};
		act.DidClose			= () => { Destroy(); };
		act.Open();

		Buttons[ "Button_No" ].SetEnable( false );
		Buttons[ "Button_Yes" ].SetEnable( false );

		// いるよ
		Exists	= true;
	}

	public void EnableProhibision(bool enable)
	{
		UILabel label	= LabelObject.GetComponent<UILabel>();
		label.Prohibision(enable);
	}

	/// ボタンの切り替え
	public void switchButton(ButtonType type) {
		switch(type) {
		case ButtonType.Cheer:
			Button_No.SetActive(false);
			Button_Cheer.SetActive(true);
			break;
		case ButtonType.Buy:
			Button_Yes.SetActive(false);
			Button_No.SetActive(false);
			Button_Buy.SetActive(true);
			Button_Close.SetActive(true);
			break;
		case ButtonType.EquipLimit:
			Button_Yes.SetActive(false);
			Button_No.SetActive(false);
			Button_GearDisposal.SetActive(true);
			Button_GearMerge.SetActive(true);
			break;
		}
	}

	/// 今の所持コイン
	public void DispCoin()
	{
		// 値をセット
		num_coin.GetComponent<UILabel>().text = GameMng.Inst.PlayerInfo.Value.Coin.ToString();

		Coin.SetActive(true);
	}

	/// 文字列の中に引数を展開する
	public void Format(params object[] args) 
	{
		var label = LabelObject.GetComponent<UILabel>();
		var local = label.GetComponent<UILocalize>();
		local.key	= string.Format( label.text, args );
		local.Localize();

	}




    ///	生成したダイアログを破棄する
    private void Destroy() {
        DidYes = null;
        DidNo = null;
        Destroy(this.gameObject);
		if( OnDestroyEvent != null ) {
			OnDestroyEvent();
		}
    }

    private void DidTapYes() {
		// クローズされていたら反応しない
		if( isClose == true )	return;

		//押したら効かなくする
		IsEnableButton = false;

        if (DidYes != null)	DidYes();

    }

    public void DidTapNo() {
		// クローズされていたら反応しない
		if( isClose == true )	return;
			
		//押したら効かなくする
		IsEnableButton = false;

        if (DidNo != null) DidNo();
    }

	/// <summary>
	/// 終了時の処理
	/// </summary>
	protected override void OnDestroy()
	{
		Exists	= false;

		base.OnDestroy();
		
	}



}
