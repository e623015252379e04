/*
 * Each refresh walks every widget under the clip panel and converts its position into panel space.
 * The previous mark turns on if any widget lies left of or above the clip rectangle, and the next
 * mark if any lies right of or below it. Hide turns both marks off and stops LateUpdate refreshes;
 * Visible refreshes at once.
 */
using UnityEngine;

/// <summary>
/// クリップされたリストを見張り、表示範囲の前(左/上)や後(右/下)にまだパネルがあれば印を出す。
/// </summary>
public class ListWatcher : MonoBehaviour
{
	[SerializeField] private UIPanel	m_Panel;	// 見張るクリップパネル
	[SerializeField] private GameObject	m_Prev;		// 前にある印
	[SerializeField] private GameObject	m_Next;		// 後にある印

	// true なら印をリストのスクロールに合わせて毎フレーム出し入れする
	public bool m_WidgetSyncWatcher = false;

	private bool m_Visible = true;

	public void Hide()
	{
		m_Visible = false;
		SetMark( false, false );
	}

	public void Visible()
	{
		m_Visible = true;
		UpdateMark();
	}

	void LateUpdate()
	{
		if( m_Visible && m_WidgetSyncWatcher )
		{
			UpdateMark();
		}
	}

	private void UpdateMark()
	{
		if( m_Panel == null )
		{
			SetMark( false, false );
			return;
		}
		// パネル座標でのウィジェットの範囲とクリップ範囲を比べる
		Vector4 clip = m_Panel.clipRange;
		bool prev = false;
		bool next = false;
		foreach( UIWidget w in m_Panel.GetComponentsInChildren<UIWidget>() )
		{
			Vector3 p = m_Panel.transform.InverseTransformPoint( w.transform.position );
			// clipRange holds the center x, y and the width and height, so half of z and w gives
			// the edges. Only each widget's position is tested, not its size.
			prev |= p.x < clip.x - clip.z * 0.5f || p.y > clip.y + clip.w * 0.5f;
			next |= p.x > clip.x + clip.z * 0.5f || p.y < clip.y - clip.w * 0.5f;
		}
		SetMark( prev, next );
	}

	private void SetMark( bool prev, bool next )
	{
		if( m_Prev != null ) m_Prev.SetActive( prev );
		if( m_Next != null ) m_Next.SetActive( next );
	}
}
