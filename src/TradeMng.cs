/*
 * Holds trade-screen state between server calls. TradeInfo is rebuilt from a GET_INFO reply or by
 * NewTrade, and TargetPlayerId selects which trade the Request methods act on. The trade list and
 * pending total come from list and player replies through the UpdateFrom overloads. The Request
 * methods send through the shared trade net API and give didEnd only a success flag.
 * SetActiveAttachment must be called before AddTradeInfo, which writes into whichever list was
 * chosen.
 */
using System;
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
	/// <summary>
	/// Null until SetActiveAttachment is called, and AddTradeInfo throws while it is null.
	/// </summary>
	private AttachmentMng m_Active;

	public TradeMng()
	{
		TradeInfo = new TradeData();
		SendAttachmentMng = new AttachmentMng();
	}

	public TradeData TradeInfo { get; private set; }
	/// <summary>選んだ交換の相手(GET_INFO で読んだ交換か、結果が返った交換。0 は組み立て中の新しい交換)</summary>
	public int TargetPlayerId { get; private set; }
	/// <summary>一覧(GET_LIST)の交換。自分が出したものと届いたもの</summary>
	public RocTrade[] TradeList { get { return m_TradeList.ToArray(); } }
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
		// Compares TargetPlayerId only, so any listed trade with that player counts, whether sent
		// or received.
		return m_TradeList.Exists( t => t.TargetPlayerId == playerId );
	}

	public void UpdateFrom( RocPlayerAsync rocPlayerAsync )
	{
		TradeListTotal = rocPlayerAsync.TradeRequestCount + rocPlayerAsync.TradeAnswerCount;
	}

	/// <summary>読んだ交換の4つの一覧を TradeInfo にする(カードは所持カードではないので固有IDは負の番号、アイテムはカクテルと個数)</summary>
	public void UpdateFrom( RocTradeInfo rocTradeInfo )
	{
		// A new TradeData replaces the old one, so any AttachmentMng taken earlier, such as one
		// passed to SetActiveAttachment, no longer feeds TradeInfo.
		TradeInfo = new TradeData();
		AddEntries( TradeInfo.SendList, rocTradeInfo.PlayerSendList );
		AddEntries( TradeInfo.RequstList, rocTradeInfo.PlayerRequestList );
		AddEntries( TradeInfo.OtherSendList, rocTradeInfo.TargetPlayerSendList );
		AddEntries( TradeInfo.OtherRequestList, rocTradeInfo.TargetPlayerRequestList );
	}

	private static void AddEntries( AttachmentMng list, RocTradeEntry[] entries )
	{
		foreach( RocTradeEntry entry in entries )
		{
			// Item entries become a cocktail with Value as its count; any other type becomes a
			// card whose unique id is -1 - EntryIndex, so entries 0 and 2 get -1 and -3, negative
			// and distinct per index.
			list.AddInfo( ( entry.Type == (int)GameDefine.EPresent.eItem ) ? new AttachmentInfo( CocktailInfo.CreateCocktail( entry.TemplateId ), entry.Value )
				: new AttachmentInfo( CardInfo.CreateCard( entry.TemplateId, -1 - entry.EntryIndex ) ) );
		}
	}

	/// <summary>交換の結果: その相手の交換を選び、手放したカードを所持から消し、届いたプレゼントを受け取り箱に入れる</summary>
	public void UpdateFrom( RocTradeResult rocTradeResult )
	{
		TargetPlayerId = rocTradeResult.TargetPlayerId;
		foreach( RocValueInfo dispose in rocTradeResult.DisposeList )
		{
			GameMng.Inst.PlayerInfo.UpdateFrom( dispose );
		}
		foreach( RocPresentInfo present in rocTradeResult.PresentList )
		{
			GameMng.Inst.PlayerInfo.Present.UpdateFrom( false, present );
		}
	}

	private static ZALDENEXNetAPITrade NetAPI { get { return ZALDENEXNetManager.SharedInstance.NetAPI.Trade; } }

	public void RequestTradeList( Action<bool> didEnd )
	{
		// The count argument is twice TRADE_ENTRY_MAX; with a max of 5 it asks for 10.
		NetAPI.RequestTradeGetList( 0, (int)LevelDefine.TRADE_ENTRY_MAX * 2, didEnd );
	}

	/// <summary>その交換を TradeInfo に読み、新しければ既読にする</summary>
	public void RequestTradeInfo( RocTrade trade, Action<bool> didEnd )
	{
		// Set before the reply arrives, so later Gain, Refuse, Cancel and End calls address this
		// trade even if the fetch fails.
		TargetPlayerId = trade.TargetPlayerId;
		NetAPI.RequestTradeGetInfo( trade.TargetPlayerId, ( bool success ) => {
			// The read flag is sent only for a new trade after a successful fetch; didEnd then
			// gets the result of that second call instead of the fetch's.
			if( success && trade.IsNew != 0 ) NetAPI.RequestTradeSetRead( trade.TargetPlayerId, didEnd );
			else didEnd( success );
		} );
	}

	/// <summary>新しい交換を組み立て直す(相手は検索で見つけた相手)</summary>
	public void NewTrade()
	{
		TradeInfo = new TradeData();
		// 0 marks the trade that is still being built.
		TargetPlayerId = 0;
	}

	/// <summary>
	/// TradeInfo の出すカード(まだ持っているもの)・カクテルと求めるカード・カクテルで申請する。再申請は選んだ自分の交換をもう一度送り、
	/// 持っているカードを加えていればそれが出す物になる
	/// </summary>
	public void RequestSend( int playerId, bool resend, Action<bool> didEnd )
	{
		// 再申請ではカクテルは出してあるので送らない
		AttachmentEncoder send = new AttachmentEncoder( Array.FindAll( TradeInfo.SendList.GetInfoArray(), info => !resend || !info.isCocktail ) );
		// Card ids no longer in the player's cards are dropped from this argument, but the send
		// encoder still carries every selected card.
		List<int> cards = new List<int>( send.CardList );
		cards.RemoveAll( id => GameMng.Inst.PlayerInfo.Card.GetCardByID( id ) == null );
		List<int> request = new List<int>();
		foreach( AttachmentInfo info in TradeInfo.RequstList.GetInfoArray() )
		{
			// Only requested cards go into the template-id list; requested cocktails travel only
			// in the encoder built from RequstList.
			if( info.isCard ) request.Add( info.TemplateId );
		}
		NetAPI.RequestTradeSend( resend, playerId, cards.ToArray(), request.ToArray(), send, new AttachmentEncoder( TradeInfo.RequstList.GetInfoArray() ), didEnd );
	}

	/// <summary>届いた交換を受ける。相手の希望(OtherRequestList)には選んだ自分のカードが入っている</summary>
	public void RequestGain( Action<bool> didEnd )
	{
		// Only the encoder's card list is sent, so cocktails in OtherRequestList are not part of
		// the gain call.
		NetAPI.RequestTradeGain( TargetPlayerId, new AttachmentEncoder( TradeInfo.OtherRequestList.GetInfoArray() ).CardList, didEnd );
	}

	/// <summary>
	/// Refuse, Cancel and End act on TargetPlayerId, search on a name, and none of them change
	/// local state here.
	/// </summary>
	public void RequestRefuse( Action<bool> didEnd )	{ NetAPI.RequestTradeRefuse( TargetPlayerId, didEnd ); }
	public void RequestCancel( Action<bool> didEnd )	{ NetAPI.RequestTradeCancel( TargetPlayerId, didEnd ); }
	public void RequestEnd( Action<bool> didEnd )		{ NetAPI.RequestTradeEnd( TargetPlayerId, didEnd ); }
	public void RequestSearch( string name, Action<bool> didEnd )	{ NetAPI.RequestTradeSearch( name, didEnd ); }

	public void UpdateFrom( RocTradeList rocTradeList )
	{
		m_TradeList.Clear();
		// A null list from the server leaves the trade list empty instead of throwing.
		if( rocTradeList.TradeList != null )
		{
			m_TradeList.AddRange( rocTradeList.TradeList );
		}
	}
}
