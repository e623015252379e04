/*
 * Manages a bar built by Attach. Init, not creation, makes it SharedInstance, and Update moves the
 * scroll text each frame.
 */
using UnityEngine;

/// <summary>
/// 情報バー: the return button and the scrolling information text at the top of a screen. The
/// last bar set up is SharedInstance.
/// </summary>
public class UIInfobar : MonoBehaviour
{
	public static UIInfobar SharedInstance { get; private set; }

	[SerializeField] private UIButtonMessage	_ButtonReturn;	// 戻るボタン
	[SerializeField] private UIInfobarScroll	_Scroll;		// 情報テキスト

	// プレハブから生成して親の下に置く
	public static UIInfobar Attach( GameObject prefab, GameObject parent )
	{
		// Adds the component when the prefab lacks one. Init is not called here.
		GameObject obj = MCUIManager.CreateChild( parent, prefab );
		UIInfobar bar = obj.GetComponent<UIInfobar>();
		if( bar == null )
		{
			bar = obj.AddComponent<UIInfobar>();
		}
		return bar;
	}

	public void Init( bool isReturn )
	{
		SharedInstance = this;
		_ButtonReturn.gameObject.SetActive( isReturn );
		_Scroll.Init( null );
	}

	// 戻るボタンの呼び出し先
	public void SetBntFunction( GameObject target, string functionName )
	{
		_ButtonReturn.target = target;
		_ButtonReturn.functionName = functionName;
	}

	// 情報表示(keyはローカライズキー)
	public void SetInformation( string key, bool isEncoding = true )
	{
		_Scroll.SetText( key, isEncoding );
		// Each new text is shown and restarted from offset 0.
		_Scroll.isDisp = true;
		_Scroll.ResetTextPos( 0.0f );
	}

	// 戻るボタンの有効・無効
	public void BtnValid()
	{
		// Only the UIButton's enabled state changes, so the button stays visible. EnableReturn and
		// DisableReturn show or hide it instead.
		_ButtonReturn.GetComponent<UIButton>().isEnabled = true;
	}

	public void BtnInvalid()
	{
		_ButtonReturn.GetComponent<UIButton>().isEnabled = false;
	}

	// 戻るボタンの表示・非表示
	public void EnableReturn()
	{
		_ButtonReturn.gameObject.SetActive( true );
	}

	public void DisableReturn()
	{
		_ButtonReturn.gameObject.SetActive( false );
	}

	private void Update()
	{
		_Scroll.UpdateScroll();
	}

	private void OnDestroy()
	{
		// Only the bar still registered clears SharedInstance, so destroying an older bar leaves a
		// newer one in place.
		if( SharedInstance == this )
		{
			SharedInstance = null;
		}
	}
}
