using UnityEngine;

/// <summary>
/// キャンペーン画面の1ページ。CUIMng が一度に1ページだけ出し、切り替えで前のページを閉じる。
/// </summary>
public class CUIBase : MonoBehaviour
{
	// ページを閉じる. 外してから破棄するので、同じフレームで並べ直すグリッドにも残らない
	public void Close()
	{
		transform.parent = null;
		gameObject.SetActive( false );
		Destroy( gameObject );
	}
}
