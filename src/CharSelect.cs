/*
 * Runs the character (player icon) selection scene. Tapping a panel shows its illustration and
 * name and, when unlocked, makes it the local player icon. The first pick of a never-set icon is
 * sent to the server at once. Any other change is only sent when leaving, by comparing PlayerIcon
 * with m_NowPlayerIcon, the last icon the server confirmed. Return goes home during the tutorial,
 * otherwise back to the previous scene. A colosseum return refetches colosseum data first.
 */
using UnityEngine;

public class CharSelect : SceneBase
{
	/// <summary>
	/// Guards the colosseum refetch so repeated return presses start only one request and scene
	/// change.
	/// </summary>
	private bool			m_NowConnect	= false;
			
	private GameObject 		charList;  			//--> キャラリスト
	private GameObject 		infoCharIllust;		//--> キャラの紹介
	private GameObject		infoCharName;		//--> キャラの名前
	private GameObject		infoCharText;		//--> キャラの性格
	
	private bool			m_IsTutorial		= false;
	private EventStage		m_EventStage		= null;
	
	private UIInfobar		m_InfoBar			= null;

	/// <summary>
	/// Tracks the icon the server is known to hold. Btn_Return sends PlayerIcon only when it
	/// differs from this value.
	/// </summary>
	private int				m_NowPlayerIcon		= 0;

	public static CharSelect SharedInstance{ get; private set; }

	//-------------------------------------------------
	// SetCharInfo
	// 引数でもらったIDを元に、キャラクター情報を取得する
	//-------------------------------------------------
	public void SetCharInfo( int indexID )
	{
		AvatarInfo info = AvatarInfo.GetInfoByIdx ( indexID );
		bool unlocked = GameMng.Inst.PlayerInfo.Icon.CheckUnLock ( info.TemplateID );
		//未開封＆未設定なら設定APIを投げアイコンを更新
		if ( unlocked && GameMng.Inst.PlayerInfo.Icon.CheckNeverSet( info.TemplateID ) )
			ZALDENEXNetManager.SharedInstance.NetAPI.Icon.RequestApiIconSet ( info.TemplateID, ( System.Boolean success ) => 
			{
				if ( !success ) return;
				m_NowPlayerIcon = info.TemplateID;
				SetCharInfo ( info, unlocked );
			} );
		else
			SetCharInfo ( info, unlocked );
	}

	private void SetCharInfo( AvatarInfo info, bool unlocked )
	{
		SetCharSprite ( info.TemplateID, unlocked );
		SetCharName ( info.TemplateID, unlocked );
		// Locked characters can be previewed but never become the player icon.
		if ( unlocked )
			AppMng.Inst.GameMng.PlayerInfo.PlayerIcon = info.TemplateID;
	}

	private void SetCharSprite( int templateID, bool unlocked )
	{
		UITexture charTex = infoCharIllust.GetComponent<UITexture>();
		AvatarInfo charInfo		= AvatarInfo.GetInfoByID ( templateID );

		// Input stays blocked until the illustration finishes loading, so no other selection can
		// start mid-load.
		MCUIManager.SharedInstance.LockInput	= true;
		PSP2KeyInput.BlockInput 				= true;
		ZALDENEXApp.SharedInstance.CharaAssets.LoadAsset ( infoCharIllust, charInfo.CharTexName, false, () => {
			// Locked characters are tinted black and shown as a silhouette.
			if ( unlocked )
				charTex.color		= Color.white;
			else
				charTex.color		= Color.black;
			MCUIManager.SharedInstance.LockInput 	= false;
			PSP2KeyInput.BlockInput					= false;
		} );
	}

	private void SetCharName( int templateID, bool unlocked, bool isUpdateOnly = false )
	{
		AvatarInfo charInfo		= AvatarInfo.GetInfoByID ( templateID );
		
		string name				= string.Empty;
		if ( unlocked )
			name				= charInfo.Name;
		else
			for ( int i = 0; i < charInfo.Name.Length; ++i )
				name			+= "?";
		infoCharName.GetComponent<UILabel>().text	= name;
		infoCharText.GetComponent<UILabel>().text	= charInfo.Text;
		
		//顔一覧側の更新
		if ( isUpdateOnly ) return;
		
		CharPanel[]	faceAll		= charList.GetComponentsInChildren<CharPanel>();
		foreach ( CharPanel face in faceAll )
		{
			// Exactly the panel whose id equals the avatar's Index shows the marker; all others
			// are cleared.
			if ( charInfo.Index == face.id )
				face.setSelectedMarkerActive ( true );
			else
				face.setSelectedMarkerActive ( false );
		}
	}

	//-------------------------------------------------
	// Btn_Return
	//-------------------------------------------------
	public void Btn_Return()
	{
		// During the tutorial the return skips syncing the icon and goes straight home.
		if ( TutorialMng.Inst.IsExec () )
			AppMng.Inst.SetNextScene ( Define.EScene.eHome, 0.3f, 0.1f, 0.3f, null, false );
		else if ( m_NowPlayerIcon != AppMng.Inst.GameMng.PlayerInfo.PlayerIcon )
			ZALDENEXNetManager.SharedInstance.NetAPI.Icon.RequestApiIconSet ( AppMng.Inst.GameMng.PlayerInfo.PlayerIcon, ( System.Boolean success ) => 
			{
				// On a failed request the scene stays open so the change is not lost.
				if ( success )
					BtnReturnInter ();
			} );
		else
			BtnReturnInter ();
	}

	private void BtnReturnInter()
	{
		//対戦終了シーンからの遷移であれば、 戻る際にコロシアム最新情報を取得の上、 戻る.
		if(AppMng.Inst.PreScene == Define.EScene.eColosseum)
		{
			if ( !m_NowConnect )
			{
				// The flag is cleared only in the scene-change callback, after both the request
				// and the transition have run.
				m_NowConnect = true;
				// コロシアムＴＯＰを開く前に通信してレッグ情報を取得しておく.
				ZALDENEXNetManager.SharedInstance.NetAPI.Colosseum.RequestColosseumGet ( false, (bool success) =>
				                                                              {
					AppMng.Inst.SetNextSceneEx( Define.EScene.eColosseum, ( bool success2 ) => {
						m_NowConnect = false;
					}, 0.3f, 0.1f, 0.3f );
				} );
			}
		}
		else
		{
			// Any previous scene other than home leads to the colosseum scene.
			AppMng.Inst.SetNextScene ( AppMng.Inst.PreScene == Define.EScene.eHome ? Define.EScene.eHome : Define.EScene.eColosseum, 0.3f, 0.1f, 0.3f, null, false );
		}
	}

	protected override void Awake()
	{
		base.Awake ();
		// Panels reach this scene through SharedInstance. It is set in Awake so it exists before
		// any panel can be tapped, and it is cleared in OnDestroy.
		SharedInstance = this;
	}

	void Start()
	{
		charList = GameObject.Find ( "List_Character" );
		infoCharIllust = GameObject.Find ( "CharacterSelect/Sprite_Chara" );
		infoCharName = GameObject.Find ( "CharacterSelect/Label_Name" );
		infoCharText = GameObject.Find ( "CharacterSelect/Label_Appearance" );

		infoCharName.GetComponent<UILabel> ().text = string.Empty;
		infoCharText.GetComponent<UILabel> ().text = string.Empty;

		m_InfoBar = UIInfobar.Attach ( INFO_BAR, GameObject.Find ( "UI_CharSelect/Camera/Panel" ) );
		m_InfoBar.Init ( true );
		m_InfoBar.SetBntFunction ( this.gameObject, "Btn_Return" );
		m_InfoBar.SetInformation ( "RECENT_FIX_MESSAGE_003", true );
		
		GameObject parent = GameObject.Find ( "UI_CharSelect/Camera/Panel" );
		m_EventStage = EventStage.Create ( EVENT_STAGE, parent );

		// In the tutorial the return button stays disabled until the intro event closes and Update
		// reports progress.
		if(TutorialMng.Inst.IsExec())
		{
			m_IsTutorial = true;
			
			m_InfoBar.BtnInvalid();
			m_EventStage.Open ( TutorialMng.Inst.GetTutorialEventId( 0 ), EventStage.ECloseMode.eAuto, UILabel.Effect.None );
			TutorialMng.Inst.SetNextEvent ();
		}

		AndroidHardButton andButton = this.gameObject.AddComponent< AndroidHardButton >();
		andButton.DidBack += () => 
		{
			Btn_Return ();
		};
		andButton.Back_LinkObject = GameObject.Find ( "Button_Back" );

		// The grid must exist before SetCharName so the current icon's panel can get its marker.
		charList.GetComponent<CharList> ().InitCharList();

		SetCharName ( AppMng.Inst.GameMng.PlayerInfo.PlayerIcon, true, false );
		// Starting equal to PlayerIcon means leaving without a change sends no request.
		m_NowPlayerIcon = AppMng.Inst.GameMng.PlayerInfo.PlayerIcon;

		InitPSP2Cursor ();
		AppMng.Inst.ManualFadeInAndLoadingS ();
	}

	private void InitPSP2Cursor()
	{
	}

	void Update()
	{
		// m_IsTutorial is cleared at once, so the progress request is sent a single time. If it
		// fails the return button stays disabled.
		if(m_IsTutorial && m_EventStage.IsClose())
		{
			ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerIncrementTutorial ( ( System.Boolean success ) =>
			{
				if ( success )
				{
					m_InfoBar.BtnValid ();
					UITutorialReturnIcon.Create ();
				}
			}
			);
			
			m_IsTutorial = false;
		}
	}

	void OnDestroy()
	{
		SharedInstance = null;
	}
}
