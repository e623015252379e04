/*
 * Drives this object's sprite, label and button messages from the text of a watched UIInput. Each
 * Update passes true to SetEnable when the input is empty, or when it is disabled while
 * _isCatchDisable is set, and otherwise passes whether the text length is at most _CutbackTextNum.
 * SetEnable shows the visuals when its argument is true but enables the buttons only when it is
 * false.
 */
using UnityEngine;

public class InputWatcher : MonoBehaviour
{
	public	UIInput	_Input;
	public	bool	_isCatchDisable = false;
	public	bool	_isSprite;
	public	bool	_isButton;
	public	bool	_isWarningColor = false;
	public	int		_WarningTextNum = 0;
	public	int		_CutbackTextNum = 0;

	
	//インプット参照セット
	public void SetLabel( UIInput input )
	{
		_Input = input;
		enabled = true;
	}

	//コントロールできるかどうか
	public	void	SetEnable( bool isEmpty )
	{
		if( _isSprite ) SetSprite( isEmpty );
		if( _isButton ) SetButton( !isEmpty );
	}

	//インプットが取れるかどうか
	private	bool	IsInputEnable()
	{
		if( !_isCatchDisable ) return true;
		return _Input.enabled;
	}
	
	private void SetSprite( bool bEnable )
	{
		UISprite us = transform.GetComponent< UISprite >();
		if( us != null ) us.enabled = bEnable; 

		UILabel ul = transform.GetComponent< UILabel >();
		if( ul != null ) ul.enabled = bEnable; 
	}

	private void SetButton( bool bEnable )
	{		
		UIButtonMessage[] umb = transform.GetComponents< UIButtonMessage >();
		foreach(UIButtonMessage um in umb) um.SetEnable(bEnable);
	}
	
	
	//テキスト最大超過で色変えとか。
	private void SetWarning( int textNum )
	{
		UILabel ul = transform.GetComponent< UILabel >();
		if( ul == null || !_isWarningColor || _WarningTextNum == 0 ) return;

		ul.color = ( textNum <= _WarningTextNum ) ? Color.white : Color.red;
	}

	// Use this for initialization
	void Start()
	{
		// Runs one Update at once so the controls match the input before the first frame.
		Update();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( _Input == null ){
			enabled = false;
			return;
		}

		//入力テキストからコントロールチェック
		if( string.IsNullOrEmpty( _Input.text ) || !IsInputEnable() ) SetEnable( true );
		else SetEnable( ( _Input.text.Length <= _CutbackTextNum ) || !IsInputEnable() );
	}
}
