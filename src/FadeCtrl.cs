/*
 * Keeps one persistent full-screen fade overlay: a dedicated camera placed above the other
 * cameras, with a FadeModel running the animation. Out, In, Open, Flush and OutIn set the model's
 * colour and direction and switch on both the component and the camera. Update switches both off
 * again once the model has stopped and is open. The status properties are all derived from the
 * model's isAnim and isAppear flags.
 */
using System;
using UnityEngine;

public class FadeCtrl : MonoBehaviour
{
	#region static

	#endregion

	#region serialize

	[SerializeField] Camera		m_Camera;
	[SerializeField] FadeModel	m_Model;

	#endregion

	#region property

	public bool isFade {
		get {
			return m_Model.isAnim;
		}
	}
	
	public bool IsOpen {
		get {
			return !m_Model.isAppear;
		}
	}

	/// <summary>
	/// フェード処理の終了判定
	/// </summary>
	public bool End {
		get {
			return !isFade;
		}
	}

	/// <summary>
	/// フェードアウト中か
	/// </summary>
	public bool IsOut {
		get {
			return !End && !IsOpen;
		}
	}

	/// <summary>
	/// 完全に閉じているか
	/// </summary>
	public bool IsClose {
		get {
			return End && !IsOpen;
		}
	}

	public Color Col {
		get {
			return m_Model._Color;
		}
		set {
			m_Model._Color = value;
		}
	}

	public float CameraDepth {
		get {
			return m_Camera.depth;
		}
	}

	public Action DidEnd {
		get {
			return m_Model.DidEnd;
		}

		set {
			m_Model.DidEnd = value;
		}
	}

	#endregion

	#region public

	/// <summary>
	/// Finds the highest depth among the cameras found and goes one above it; with depths -1, 0 and
	/// 5 the fade camera gets 6. If the fade camera is already the top one, each call raises it by
	/// one more.
	/// </summary>
	public void SetDepth()
	{
		UnityEngine.Object[] cams = FindObjectsOfType(typeof(Camera));
		Camera topCam = null;
		foreach( Camera cam in cams ) {
			if( null == topCam ) {
				topCam = cam;
				continue;
			}

			if( topCam.depth < cam.depth ) {
				topCam = cam;
			}
		}

		if( null == topCam ) {
			Debug.LogWarning("topDepth\t== null");
			return;
		}

		m_Camera.depth = topCam.depth + 1;
	}


	/// <summary>
	/// Turns on the component, so Update can later switch things off, and the camera that draws the
	/// overlay.
	/// </summary>
	void EanbleDisp()
	{
		enabled = true;
		m_Camera.enabled = true;
	}

	/// <summary>
	/// 開く
	/// </summary>
	public void Open()
	{
		EanbleDisp();
		// Unlike In, this leaves the current colour unchanged.
		m_Model.Fade( false, 0.3f );
	}

	/// <summary>
	/// フェードアウト
	/// </summary>
	/// <param name="time">Time.</param>
	public void Out( float time = 0.3f )
	{
		EanbleDisp();
		m_Model._Color = Color.black;
		m_Model.Fade( true, time );
	}

	/// <summary>
	/// フェードイン
	/// </summary>
	/// <param name="time">Time.</param>
	public void In( float time = 0.3f )
	{
		EanbleDisp();
		m_Model._Color = Color.black;
		m_Model.Fade( false, time );
	}

	/// <summary>
	/// フェードアウトしてフェードイン
	/// </summary>
	/// <param name="didEnd">Did end.</param>
	/// <param name="outTime">Out time.</param>
	/// <param name="inTime">In time.</param>
	public void OutIn( Action didEnd, float outTime = 0.3f, float inTime = 0.3f )
	{
		// DidEnd is assigned before Out starts, so it is in place when the fade-out completes. It
		// replaces any callback set earlier.
		m_Model.DidEnd = () =>
		{
			if ( didEnd != null )
			{
				didEnd();
			}
			
			In( inTime );
		};

		Out( outTime );
	}

	public void Flush( float time )
	{
		EanbleDisp();
		Col = Color.white;
		m_Model.Fade( false, time );
	}

	/// <summary>
	/// 現在のフェード処理のアルファ取得
	/// </summary>
	/// <returns>The fade alpha.</returns>
	public float GetFadeAlpha()
	{
		// Returns 1 for the whole of any running fade, a fade-in included, and 0 only when idle
		// and open.
		return isFade || !IsOpen ? 1.0f : 0.0f;
	}

	#endregion

	#region system

	void Awake()
	{
		// １つだけにしておく
		bool isExist = false;
		// An instance that finds any other active FadeCtrl deactivates its own object, so a copy
		// arriving with a later scene gives way to the one kept by DontDestroyOnLoad.
		MonoBehaviour[] arr = (( object )FindObjectsOfType(typeof(FadeCtrl))) as FadeCtrl[];
		foreach( MonoBehaviour mb in arr ) {
			isExist |= mb.GetInstanceID() != GetInstanceID();
		}

		if( isExist ) {
			gameObject.SetActive( false );
			return;
		}
		DontDestroyOnLoad( gameObject );

		SetDepth();
		// Starts hidden; the first Out, In, Open or Flush turns the overlay on.
		enabled = false;
		m_Camera.enabled = false;
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Once the fade has stopped and the screen is open there is nothing to draw, so the camera
		// and this Update are turned off.
		if( false == isFade && IsOpen ) {
			enabled = false;
			m_Camera.enabled = false;
		}
	}

	#endregion
}
