using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// トレード(カード・カクテルの交換)とプレゼント添付物の管理。
/// TradeInfo は今組み立て中(または表示中)の交換で、SendAttachmentMng はプレゼントに添える物。
/// </summary>
public class TradeMng
{
	/// <summary>1件の交換の中身。自分が出す物・自分が求める物と、相手側の同じ2つ。</summary>
	public class TradeData
	{
		public AttachmentMng SendList			= new AttachmentMng();
		public AttachmentMng RequstList			= new AttachmentMng();
		public AttachmentMng OtherSendList		= new AttachmentMng();
		public AttachmentMng OtherRequestList	= new AttachmentMng();
	}

	private List<RocTrade> m_TradeList = new List<RocTrade>();
	private AttachmentMng m_Active;

	public TradeMng()
	{
		TradeInfo = new TradeData();
		SendAttachmentMng = new AttachmentMng();
	}

	public TradeData TradeInfo { get; private set; }
	public AttachmentMng SendAttachmentMng { get; private set; }

	/// <summary>進行中の交換の数(届いた依頼と返事の合計、サーバーの値)</summary>
	public int TradeListTotal { get; private set; }

	/// <summary>カクテル一覧から選んだ物を入れる先(TradeInfo の SendList か RequstList)</summary>
	public void SetActiveAttachment( AttachmentMng attachment )
	{
		m_Active = attachment;
	}

	public AttachmentMng GetActiveAttachment()
	{
		return m_Active;
	}

	public void AddTradeInfo( AttachmentInfo info )
	{
		m_Active.AddInfo( info );
	}

	/// <summary>そのプレイヤーとの交換が一覧にあるか</summary>
	public bool IsTrade( int playerId )
	{
		return m_TradeList.Exists( t => t.TargetPlayerId == playerId );
	}

	public void UpdateFrom( RocPlayerAsync rocPlayerAsync )
	{
		TradeListTotal = rocPlayerAsync.TradeRequestCount + rocPlayerAsync.TradeAnswerCount;
	}

	public void UpdateFrom( RocTradeList rocTradeList )
	{
		m_TradeList.Clear();
		if( rocTradeList.TradeList != null )
		{
			m_TradeList.AddRange( rocTradeList.TradeList );
		}
	}
}
