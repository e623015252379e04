/*
 * Loads and instantiates the ultra-rare effect prefab and marks it initialized, after which Update
 * turns the rotating effect about Z every frame. The turn is per frame, not per second, so speed
 * follows frame rate: 20 degrees per frame at 60 fps is 1200 degrees per second.
 */
using UnityEngine;

public class UIUltraRareEffect : MonoBehaviour
{
	//--------------------------------------------------------
	// インスペクタで再生中エフェクトを管理
	//--------------------------------------------------------
	[SerializeField]
	private GameObject _RotateEffect = null;		//	回転しているエフェクト
	[SerializeField]
	private TweenScale _TsIntensiveLine = null;		//	中心に向かって縮小するエフェクト
	//--------------------------------------------------------
	// パラメーター
	//--------------------------------------------------------
	public float _ROTATE_RANGE = 20.0f;				//	１フレームに回転させる角度量
	public float _FROM_MAX_SIZE = 8.0f;				//	中心に向かって縮小エフェクト開始サイズ
	public float _TO_MAX_SIZE = 3.0f;				//	中心に向かって縮小エフェクト終了サイズ
	public float _DELAY = 1.0f;						//	ディレイは？
	public float _DURATION = 1.0f;					//	サイズが収束するまでの時間は？
	private bool m_Init = false;

	//------------------------------------------------------
	// 自分を作る
	//------------------------------------------------------
	public static UIUltraRareEffect Open()
	{
		GameObject goPrefab = MCSceneAssets.Load( "Hunt/Effect/UltraRareEffect/UltraEffect" );
		GameObject goRet = (GameObject)Instantiate(goPrefab) as GameObject;
		UIUltraRareEffect rUltraRare = goRet.GetComponent<UIUltraRareEffect>();
		rUltraRare.Init();

		return rUltraRare;
	}

	void Start(){}


	void Update ()
	{
		// Does nothing until Init, which Open calls right after instantiating the effect.
		if( !m_Init )	return;
		//	回転させる
		_RotateEffect.transform.eulerAngles += new Vector3( 0.0f, 0.0f, _ROTATE_RANGE );

	}

	void Init()
	{
		m_Init = true;
	}

	private	void CallbackFinished()
	{
	}
}
