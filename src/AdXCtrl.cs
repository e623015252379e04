/*
 * Connects the game to the Adjust analytics SDK. BootInit creates one persistent GameObject named
 * "Adjust" that carries this component. Its Awake configures and starts the SDK, and its Start
 * then sends the launch event. Sale, Launch and TutorialClear are static calls that build an
 * AdjustEvent from a fixed event token and pass it to Adjust.trackEvent, and each skips the send
 * when its token is empty. The SDK is started in Awake, so it is already running when Start
 * reports the launch.
 */
using UnityEngine;

using com.adjust.sdk;

public class AdXCtrl : MonoBehaviour
{
	//-------------------------------
	// AdjustのToken.
	//-------------------------------
	private static readonly string OBJ_NAME = "Adjust";
	public static readonly AdjustEnvironment AdjustEnv = 
		AdjustEnvironment.Production
		;
	// Adjust Console => [アプリ管理] => [アプリ設定 > 基本設定]　アプリトークン
	public static readonly string AppToken = "YOUR_ADJUST_APP_TOKEN";
	private static readonly string EvToken_Launch	= "YOUR_LAUNCH_EVENT_TOKEN";		// 「起動」（ローンチ）
	private static readonly string EvToken_Sale		= "YOUR_SALE_EVENT_TOKEN";		// 「購入」
	private static readonly string EvToken_Tutorial	= "YOUR_TUTORIAL_EVENT_TOKEN";		// 「チュートリアルクリア」
	public static readonly AdjustLogLevel AdjustLogLv = 
		AdjustLogLevel.Error
		;


	/**
	 * オーナー
	 */
	private static AdXCtrl	ms_Inst;


	//-------------------------------
	// AD.
	//-------------------------------
	//	アプリ起動Init.
	public static void BootInit()
	{
		// Because the root is found by its object name, a second BootInit call does nothing, so
		// only one root is made and the SDK is started once.
		GameObject root = GameObject.Find( OBJ_NAME );
		if ( root != null ) { return; }	// 既に存在していました.

		Log( "BootInit" );

		// ルートの生成.
		root = new GameObject();
		// DontDestroyOnLoad keeps the root, and with it the Adjust component, alive across scene
		// loads.
		DontDestroyOnLoad( root );
		root.name = OBJ_NAME;

		// 初期化.
		ms_Inst = root.AddComponent<AdXCtrl>();
	}

	//---------------------------------------------
	/**
	 *  購入時
	 *  val	には購入金額を文字列で入れます
	 * 　購入通貨に対する 日本円等　基準通貨レート で記述するようだ.
	 */
	public static void Sale( string val, string currencyCode )
	{
		double d = System.Convert.ToDouble( val );
		Log( "Sale ( " + d + ", " + currencyCode + ")" );
		if ( string.IsNullOrEmpty(EvToken_Sale) ) { return; }	//【注意】　Token が 空なら送信しない.
		AdjustEvent evSale = new AdjustEvent( EvToken_Sale );
		evSale.setRevenue( d, currencyCode );
		Adjust.trackEvent( evSale );
	}

	// 「起動」時.
	public static void Launch()
	{
		if ( string.IsNullOrEmpty(EvToken_Launch) ) { return; }	//【注意】　Token が 空なら送信しない.
		Log( "Launch" );
		AdjustEvent ev = new AdjustEvent( EvToken_Launch );
		Adjust.trackEvent( ev );
	}

	// 「チュートリアルクリア」時.
	public static void TutorialClear()
	{
		if ( string.IsNullOrEmpty(EvToken_Tutorial) ) { return; }	//【注意】　Token が 空なら送信しない.
		Log( "TutorialClear" );
		AdjustEvent ev = new AdjustEvent( EvToken_Tutorial );
		Adjust.trackEvent( ev );
	}

	/// [Private]
	private static void Log( string str )
	{
	}

	private void attributionChangedDelegate( AdjustAttribution attribution )
	{
	}

	private void BootAdjust()
	{
		//------------------------
		// Adjustの初期化処理.
		//------------------------
		Adjust adjust = gameObject.AddComponent<Adjust> ();
		// The Adjust component is added disabled and with startManually set, and the SDK is then
		// started explicitly by Adjust.start with the config built below.
		adjust.enabled = false;
		adjust.startManually = true;

		AdjustConfig adjustConfig = new AdjustConfig( AppToken, AdjustEnv );
		adjustConfig.setLogLevel( AdjustLogLv );
		adjustConfig.setAttributionChangedDelegate( attributionChangedDelegate, OBJ_NAME );
		Adjust.start( adjustConfig );
	}

	// スタートより 早く...
	private void Awake()
	{
		BootAdjust();
	}

	// [DontDestoroyOnLoad]後の、最初のタイミング.
	private void Start()
	{
		Launch();
	}
}
