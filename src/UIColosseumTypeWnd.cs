/*
 * Opens the league-type choice screen. During the tutorial it loads its own prefab; otherwise Open
 * returns the window from UIVariablLeagueWnd.OpenVariable. Init disables every button, loads a
 * language-specific atlas and only then builds the open animation. When that animation ends, the
 * buttons are enabled again, and in the tutorial only the beginner button stays active. The mode
 * buttons raise DidBeginner, or DidTap with a league, and then close the window; Dispose plays the
 * close animation if there is one and otherwise destroys the object at once.
 */
using System;
using UnityEngine;

/// <summary>
/// コロシアムタイプ選択画面。
/// </summary>
public class UIColosseumTypeWnd : MCView, IDisposable
{
	/// <summary>
	/// 初心者モードへ遷移する際に通知。
	/// </summary>
	public event System.Action DidBeginner;	

	/// <summary>
	/// 他のコロシアムモードへ遷移する際に通知。
	/// </summary>
	public System.Action<ColosseumDefine.ELeague> DidTap;
	
	/// <summary>
	/// コロシアムタイプ選択画面を開く。
	/// </summary>
	public static UIColosseumTypeWnd Open(){
		if(TutorialMng.Inst.IsExec())
		{
			GameObject go = UnityEngine.Object.Instantiate(MCSceneAssets.Load("DeckEdit/UIDeckEditType")) as GameObject;
			UIColosseumTypeWnd cs = go.GetComponent<UIColosseumTypeWnd>();
			cs.Init();
			return cs;
		}
		else
		{
			return UIVariablLeagueWnd.OpenVariable();
		}
	}
	
	[SerializeField] private AtlasLoader _AtlasLoader;
	
	protected void Destroy()
	{
		this.DidBeginner = null;
		this.DidTap = null;
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	/// <summary>
	/// 閉じるボタンが押されたときのイベント
	/// </summary>
	private void onClose()
	{
		Dispose();
	}
	
	/// <summary>
	/// 初心者モードを押したときのイベント
	/// </summary>
	protected void onBeginner()
	{
		// Without a DidBeginner handler the button does nothing and the window stays open.
		if( this.DidBeginner != null ){
			this.DidBeginner();
			this.Dispose();
		}
	}
	
	/// <summary>
	/// 中級者モードを押したときのイベント
	/// </summary>
	protected void onAdvanced()
	{
		if( this.DidTap != null ){
			this.DidTap( ColosseumDefine.ELeague.eAdvanced1 );
			this.Dispose();
		}
	}
	
	/// <summary>
	/// 熟練者モードを押したときのイベント
	/// </summary>
	protected void onSenior()
	{
		if( this.DidTap != null ){
			this.DidTap( ColosseumDefine.ELeague.eSenior1 );
			this.Dispose();
		}
	}
	
	public void Dispose()
	{
		Dialog_DispAction da = this.gameObject.GetComponent<Dialog_DispAction>();
		// Until the atlas load finishes no Dialog_DispAction exists, so the window is destroyed
		// right away.
		if(da != null)
		{
			da.Close();
		}
		else
		{
			Destroy();
		}
	}
	
	/// <summary>
	/// 初期化。
	/// </summary>
	public virtual void Init()
	{
		InitInternalButton();
		
		if(TutorialMng.Inst.IsExec())
		{
			GameObject triangle = UnityEngine.Object.Instantiate(MCSceneAssets.Load("DeckEdit/Icon_Triangle_Beginner")) as GameObject;
			ParentChild.MakeParentChild(this.gameObject.transform.FindChild("Anchor/Panel").gameObject, triangle);
		}
		// 開く前はボタンを無効化
		foreach (UIButtonMessage btn in this.Buttons.Values)
		{
			btn.SetEnable(false);
		}
		
		// ローカライズされた画像をロードしてから、UIを表示
		_AtlasLoader.Load(
			_AtlasLoader.AtlasFileName + ((int)Localization.instance.StartingLanguage),
			(bool success) => {
			InitWindow();
		});
	}

	/// <summary>
	/// もろもろの初期化
	/// </summary>
	private void InitWindow()
	{
		Dialog_DispAction da = this.gameObject.AddComponent<Dialog_DispAction>();
		da.Init(this.transform.FindChild("Anchor/Panel/Obj").gameObject);
		da.DidOpen = delegate() {
			// opendの前に無効化するとボタンの絵が反映されなかったためここに
			foreach( UIButtonMessage btn in this.Buttons.Values)
			{
				btn.SetEnable(true);
			}
			this.SetTutorialState();
		};
		// The object is destroyed only after the close animation ends.
		da.DidClose = delegate() {
			Destroy();
		};
		
		da.Open();
	}
	
	public virtual void SingleLeagueSettings()
	{	
	}
	
	/// <summary>
	/// チュートリアル中のボタンの有効無効の設定
	/// </summary>
	private bool SetTutorialState()
	{
		if(TutorialMng.Inst.IsExec())
		{
			// The button map is rebuilt, every button is disabled, and then only Btn_Beginner is
			// enabled again.
			this.InitInternalButton();
			foreach (UIButtonMessage btn in this.Buttons.Values)
			{
				btn.SetEnable(false);
			}
			this.Buttons["Btn_Beginner"].SetEnable(true);
			return true;
		}
		return false;
	}
}
