using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// 新規登録画面: player name and optional invite code inputs with an OK button. The OK press is
/// held in IsPressOK until ResetBtn.
/// </summary>
public class TUINewRegister : MCView
{
	[SerializeField] private UIInput	_InputName;		// プレイヤー名
	[SerializeField] private UIInput	_InputInvite;	// 招待コード(任意)

	public bool IsPressOK { get; private set; }

	// 入力された名前(長さ制限済み)
	public string PlayerName { get { return checkNameTextLength( _InputName.text ); } }
	public string InviteCode { get { return _InputInvite.text; } }

	// 起動読み込み後の準備. The view stays hidden until Open.
	public void ApplyLoad()
	{
		UIButtonMessage msg = transform.FindChild( "Button_OK" ).gameObject.GetComponent<UIButtonMessage>();
		msg.target = gameObject;
		msg.functionName = "BtnOK";
		gameObject.SetActive( false );
	}

	// The name field starts with the name the server recommends.
	public void Open()
	{
		if( string.IsNullOrEmpty( _InputName.text ) )
		{
			_InputName.text = GameMng.Inst.PlayerInfo.RecommendName;
		}
		IsPressOK = false;
		gameObject.SetActive( true );
		IsEnableButton = true;
	}

	public void Close()
	{
		gameObject.SetActive( false );
	}

	public void ResetBtn()
	{
		IsPressOK = false;
	}

	public void ClearName()
	{
		_InputName.text = string.Empty;
	}

	public void ClearInviteCode()
	{
		_InputInvite.text = string.Empty;
	}

	// 名前を最大文字数で切る(nullはnull)
	public string checkNameTextLength( string name )
	{
		int max = (int)LevelDefine.PLAYER_NAME_LENGTH_MAX;
		if( name == null || name.Length <= max )
		{
			return name;
		}
		return name.Substring( 0, max );
	}

	private void BtnOK()
	{
		IsPressOK = true;
	}
}
