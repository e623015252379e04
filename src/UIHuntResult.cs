/*
 * Create instantiates the result prefab hidden. Play shows it with the scene's collected card
 * count and starts a 2 s countdown that IsPlaying reports.
 */
using UnityEngine;

/// <summary>
/// ハント終了時の結果表示 (獲得カード枚数)。一定時間表示して終わる。
/// </summary>
public class UIHuntResult : MonoBehaviour
{
	private const float PLAY_TIME = 2.0f;
	private const string PREFAB = "Hunt/UI/UI_HuntResult";

	[SerializeField] private UILabel m_CardNum = null;
	private float m_Time = 0f;

	public static UIHuntResult Create()
	{
		GameObject obj = Instantiate( MCSceneAssets.Load( PREFAB ) ) as GameObject;
		UIHuntResult com = obj.GetComponent<UIHuntResult>();
		obj.SetActive( false );
		return com;
	}

	public void Play()
	{
		gameObject.SetActive( true );
		if( m_CardNum != null ) m_CardNum.text = SceneHunt.SharedInstance.GetCardNum.ToString();
		m_Time = PLAY_TIME;
	}

	public bool IsPlaying()
	{
		return m_Time > 0f;
	}

	private void Update()
	{
		// The countdown only ends IsPlaying; the panel itself stays active.
		if( m_Time > 0f ) m_Time -= AppMng.DeltaTime;
	}
}
