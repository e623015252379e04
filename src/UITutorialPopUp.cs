/*
 * A tutorial popup window. Open plays the open animation through a Dialog_DispAction, kept
 * disabled until the animation finishes, then fills the content: first-style popups show the
 * how-to-play sprite for the current platform, and others show the sprite and localized text of
 * one second-hunt entry. Tapping OK or closing the dialog calls DidTapOk, which fires DidOk once
 * and clears it.
 */
using UnityEngine;

public class UITutorialPopUp : MCView
{
	[SerializeField] private UIButton m_BtnObj = null;
	[SerializeField] private UISprite m_UISprite_Android;
	[SerializeField] private UISprite m_UISprite_iPhone;
	[SerializeField] private UISprite m_UISprite_TabletPC;
	[SerializeField] private UISprite m_UISprite_PSVita;
	public System.Action DidOk = null;
	[SerializeField] private UILocalize m_LocalizeLabel = null;
	[SerializeField] private WindowPare[] m_2ndHuntTutorial = null;
	[SerializeField] GameObject vitaShotIconObj;
	[SerializeField]
	private UnityEngine.Vector3	_PictureScale = new Vector3( 424, 283, 1 );

	//-------------------------------------------------------
	public bool isValid
	{
		get{ return enabled; }
	}

	public void Valid( bool enable )
	{
		// Sets both the component flag, which isValid reads, and the object's active state.
		enabled = enable;
		gameObject.SetActive( enable );
	}

	public void Init()
	{
		// Wires the OK button by passing the method name as a string, so renaming DidTapOk breaks
		// the link.
		UtilBtn.AttachBtnMes( m_BtnObj.gameObject, gameObject, "DidTapOk" );
	}

	public bool Open( bool is1st, int index )
	{
		Dialog_DispAction rCtrl = gameObject.GetComponent<Dialog_DispAction>();
		if( rCtrl == null )
		{
			rCtrl = gameObject.AddComponent<Dialog_DispAction>();
		}
		rCtrl.Init( gameObject );
		// The OK button is re-enabled only once the open animation completes.
		rCtrl.DidOpen = () => {
			m_BtnObj.isEnabled = true;
		};
		// Closing also runs DidTapOk; because DidOk is cleared after its first call, the callback
		// fires at most once.
		rCtrl.DidClose = () => {
			DidTapOk();
		};

		m_BtnObj.isEnabled= false;
		rCtrl.Open();

		return Disp( is1st, index );

	}

	private bool Disp( bool is1st, int index )
	{
		m_UISprite_Android.enabled = false;
		m_UISprite_iPhone.enabled = false;
		m_UISprite_TabletPC.enabled = false;

		// The Vita sprite is optional and null-checked; the other three are used without a check.
		if( m_UISprite_PSVita != null )		m_UISprite_PSVita.enabled = false;

		if( is1st  == true )
		{
			Disp_HowToPlay();
		}
		else
		{
			// With no list, or an index past its end (for example 3 for a three-entry list), fires
			// DidOk at once and returns false.
			if( m_2ndHuntTutorial == null || index >= m_2ndHuntTutorial.Length )
			{
				if( DidOk != null ) DidOk();
				DidOk = null;
				return	false;
			}

			// Hides every entry's picture first, so only the selected one is visible.
			foreach( var data in m_2ndHuntTutorial )
			{
				if( data._Sprite != null )
				{
					data._Sprite.enabled = false;
				}
			}
			WindowPare rCurData = m_2ndHuntTutorial[index];
			m_LocalizeLabel.key = rCurData._TextKey;
			m_LocalizeLabel.Localize();
			rCurData._Sprite.enabled = true;
			rCurData._Sprite.transform.localScale = _PictureScale;
		}

		return true;
	}

	private void Disp_HowToPlay()
	{
		if( Application.platform == RuntimePlatform.Android )
		{
			m_UISprite_Android.enabled = true;
		}
		else if( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			m_UISprite_iPhone.enabled = true;
		}
		else
		{
			// Any platform other than Android and iPhone gets the tablet/PC sprite.
			m_UISprite_TabletPC.enabled = true;
		}
	}

	//----------------------------------------------------------
	private	void DidTapOk()
	{
		IsEnableButton = false;
		if( DidOk != null ) DidOk();
		// Cleared so that later taps or closes do nothing until the next OpenPopup sets it again.
		DidOk = null;
	}

	//---------------------------------------------------
	[System.Serializable]
	private class WindowPare
	{
		[SerializeField] public UISprite _Sprite = null;
		[SerializeField] public string _TextKey = string.Empty;
	}
}
