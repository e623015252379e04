/*
 * Keeps one loading overlay alive across scene loads: DispOn builds it from a prefab unless
 * Instance exists, DispOff destroys it, and Update keeps its camera above the fade camera.
 */
using UnityEngine;

public class UIPSP2Loading_Under3sec : MonoBehaviour
{
	// ** クラス変数
	static private UIPSP2Loading_Under3sec Instance;	// 自身のインスタンス

	Camera m_camera = null; // キャッシュ


	// ** 初期化
	/// <summary>
	/// 3秒以下カウントダウン画面を開く
	/// </summary>
	static public UIPSP2Loading_Under3sec DispOn()
	{
		if( null != Instance )
		{
			// 既に開いてる
			return Instance;
		}
		GameObject go = GameObject.Instantiate( MCSceneAssets.Load("Common/Loading/PSP2_Loading_Under3sec") ) as GameObject;
		// Instance is already set here, because Unity runs Awake during Instantiate.
		return go.GetComponent<UIPSP2Loading_Under3sec>();
	}
	/// <summary>
	/// 3秒以下カウントダウン画面を閉じる
	/// </summary>
	static public void DispOff()
	{
		if( null == Instance )
		{
			// 開いてない
			return;
		}
		// Destroy is deferred and Instance is cleared only in OnDestroy, so a DispOn later in the
		// same frame returns this window.
		Destroy(Instance.gameObject);
	}
	// Unity側で初期化
	void Awake()
	{
		// クラスの初期化
		Instance = this;

		// きえなくていいよ
		GameObject.DontDestroyOnLoad( this.gameObject );

		// ROOTのカメラの深さを変更
		Camera camera = GetComponentInChildren<Camera>();
		if( null != camera )
		{
			// 必ず最前面
			camera.depth = AppMng.Inst.GraphicsMng.Fade.CameraDepth;
		}
	}
	void OnDestroy()
	{
		Instance = null;
	}

	void Update()
	{
		// ROOTのカメラの深さを変更
		if( null == m_camera )
		{
			// 参照取得
			m_camera = GetComponentInChildren<Camera>();
			if( null == m_camera )
			{
				// 参照できないよ
				return;
			}
		}

		if( null == AppMng.Inst )
		{
			// 初期化終了してない
			return;
		}

		// 必ず最前面
		m_camera.depth = AppMng.Inst.GraphicsMng.Fade.CameraDepth + 1.0f;
	}
}
