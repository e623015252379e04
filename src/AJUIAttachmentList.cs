/*
 * Shows a scrollable grid of attachment panels and rebuilds it lazily from Update. Init waits for
 * the item icon atlas, then RemakePanel stores the new list and destroys the current panels. Unity
 * destroys objects at the end of the frame, so RemakeList in a later Update finds the grid empty
 * and builds one PresentAttachment per entry. Deleting a panel removes its info from the data list
 * chosen by the delete type and records the child count, so Update repositions the grid once the
 * destroyed panel has really gone.
 */
using UnityEngine;
using System;

public class AJUIAttachmentList : MCView, IDisposable
{
	/// <summary>
	/// Child count taken right after a delete; a nonzero value means a reposition is still pending.
	/// </summary>
	int m_DelReposNum;
	bool m_isDeleteBtn;
	public enum EDelList {
		ePresent = 0,
		eMySend,
		eMyRequest,
		eOtherSend,
		eOtherRequest,
	}
	EDelList m_DelType = EDelList.eMySend; //デフォルトは自分がおくるリスト

	/// <summary>
	/// Pending list to build; Update sets it back to null only after a rebuild succeeds, so a
	/// rebuild blocked by children that still exist is retried every frame.
	/// </summary>
	AttachmentInfo[] m_Attach;
	ItemIconAtlas m_Atlas = new ItemIconAtlas();

	public virtual void Dispose()
	{
		m_Atlas.Dispose();
		Destroy( gameObject );
	}

	public void Init(AttachmentInfo[] attachments, bool isDeleteBtn, bool isEdit, EDelList deleteType )
	{
		m_DelType = deleteType;

		if ( m_Atlas.isInit )
		{
			RemakePanel( attachments, isDeleteBtn );
		}
		else
		{
			m_Atlas.Init( () =>
				{
					RemakePanel( attachments, isDeleteBtn );	
				} );
		}
	}

	public void RemakePanel(AttachmentInfo[] attachments, bool isDeleteBtn)
	{
		m_Attach = attachments;
		m_isDeleteBtn = isDeleteBtn;

		DeleteList();	
	}
	private void DeleteList()
	{
		var grid = GetComponentInChildren<UIGrid>();
		for ( int i = 0 ; i < grid.transform.childCount ; ++i )
		{
			GameObject.Destroy( grid.transform.GetChild( i ).gameObject );
		}
	}

	// 再生成すべきであればリストを構築する
	private bool RemakeList( bool isDeleteBtn )
	{
		var grid = GetComponentInChildren<UIGrid>();

		// リストが存在しているなら再生成しない
		if ( grid.transform.childCount > 0 )
		{
			return false;
		}

		// リスト再生成
		GameObject panel = Resources.Load( "Scene/Azito/Panel/SendAttachment" ) as GameObject;

		DeleteList();
		UIDraggablePanel scroll = GetComponentInChildren<UIDraggablePanel>();

		for ( int i = 0 ; i < m_Attach.Length ; ++i )
		{
			GameObject obj = GameObject.Instantiate( panel ) as GameObject;
			obj.transform.parent = grid.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;

			PresentAttachment att = obj.AddComponent<PresentAttachment>();

			att.Init( m_Attach[i], m_Atlas, isDeleteBtn );

			att.DidDelete += () =>
				{
					DeleteList( att.Info );
					Destroy( att.gameObject );

					// The destroyed panel is still counted this frame: with 3 panels this stores
					// 3, and DeleteResetPosition waits until the count drops to 2.
					m_DelReposNum = grid.transform.childCount;
				};
		}


		grid.Reposition();
		scroll.ResetPosition();

		return true;
	}

	/// <summary>
	/// 削除によって要素数が変わったら再配置する
	/// </summary>
	private void DeleteResetPosition()
	{
		var grid = GetComponentInChildren<UIGrid>();

		// 実際に要素が削除されるまでは再配置しない
		if ( m_DelReposNum == grid.transform.childCount ) { return; }

		grid.Reposition();
		GetComponentInChildren<UIDraggablePanel>().ResetPosition();

		m_DelReposNum = 0;
	}

	/// <summary>
	/// eOtherRequest and any other value reach the default branch and remove nothing.
	/// </summary>
	private void DeleteList( AttachmentInfo info )
	{
		switch ( m_DelType )
		{
			case EDelList.ePresent:
				GameMng.Inst.TradeMng.SendAttachmentMng.RemoveInfo( info );
				break;
			case EDelList.eMySend:
				GameMng.Inst.TradeMng.TradeInfo.SendList.RemoveInfo( info );
				break;
			case EDelList.eMyRequest:
				GameMng.Inst.TradeMng.TradeInfo.RequstList.RemoveInfo( info );
				break;
			case EDelList.eOtherSend:
				GameMng.Inst.TradeMng.TradeInfo.OtherSendList.RemoveInfo( info );
				break;
			default:
				break;
		}
	}

	void Update()
	{

		if ( m_DelReposNum > 0 )
		{
			DeleteResetPosition();
		}

		if ( m_Attach == null ) return;
		if ( RemakeList( m_isDeleteBtn ) )
		{
			m_Attach = null;
		}
	}

}
