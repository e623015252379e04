/*
 * Plays a fixed three-second overlay. Open instantiates the prefab under the UI camera and makes
 * sure it has this component. Update then counts down on AppMng.DeltaTime and, at zero, calls the
 * optional end callback once and destroys the object.
 */
using UnityEngine;

/// <summary>
/// ハントフィーバーの演出 (URカードが最初の3体に入っている時)。UIカメラの下に出し、終わったら通知して消える。
/// </summary>
public class HuntFeverEffect : MonoBehaviour
{
	private const float PLAY_TIME = 3.0f;
	private const string PREFAB = "Hunt/Effect/HuntFeverEffect";

	private System.Action m_DidEnd = null;
	private float m_Time = PLAY_TIME;

	public static HuntFeverEffect Open( Camera uiCamera )
	{
		GameObject obj = Instantiate( MCSceneAssets.Load( PREFAB ) ) as GameObject;
		ParentChild.MakeParentChild( uiCamera.gameObject, obj );
		HuntFeverEffect com = obj.GetComponent<HuntFeverEffect>();
		if( com == null ) com = obj.AddComponent<HuntFeverEffect>();
		return com;
	}

	public void setDidEnd( System.Action didEnd )
	{
		m_DidEnd = didEnd;
	}

	private void Update()
	{
		m_Time -= AppMng.DeltaTime;
		if( m_Time > 0f ) return;
		if( m_DidEnd != null ) m_DidEnd();
		m_DidEnd = null;
		Destroy( gameObject );
	}
}
