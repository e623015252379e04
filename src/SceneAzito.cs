/*
 * Shows the friend, request, mail, present and trade state on labels and hands each button to the
 * matching manager. Start raises m_isConnect and calls Reload, which runs five list requests one
 * after another, each started from the previous callback. Only after the last one does Reload
 * redraw through Disp and lower the flag. Every action goes through Connect, which ignores clicks
 * while a request is running and reloads everything afterwards, whether the action succeeded or
 * failed. Most buttons act on the first matching entry of a list. Trade details are drawn only
 * while the trade root is active.
 */
using System;
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// アジト(フッターのアクセス): フレンド・申請・メール・プレゼントボックスを取り直して並べる。
/// 申請の承認/拒否と取り下げ、フレンドの解除、応援、応援ポイントのガチャ、名前検索と申請、メールの既読と返信・削除・宛先検索と新規、
/// プレゼントの一括受け取り・1件を開いて受け取り、フレンドへカードを贈る。
/// トレード: 相手の検索、出すカード(カード選択)と求めるカード(テンプレートID)、申請・再申請・取り消し、届いた交換の受諾/拒否、終了。
/// 戻るでホームへ。
/// </summary>
public class SceneAzito : SceneBase
{
	[SerializeField] private UILabel	m_FriendLabel;		// フレンドの名前
	[SerializeField] private UILabel	m_RequestLabel;		// 申請してきた相手の名前
	[SerializeField] private UILabel	m_MailLabel;		// 未読メールの数
	[SerializeField] private UILabel	m_PresentLabel;		// プレゼントの数
	[SerializeField] private UILabel	m_PointLabel;		// 応援ポイント
	[SerializeField] private UILabel	m_FoundLabel;		// 検索で見つかった相手
	[SerializeField] private UIInput	m_SearchInput;		// 検索する名前
	[SerializeField] private UIInput	m_MessageInput;		// 申請・メールの文
	[SerializeField] private UILabel	m_AppliedLabel;		// 申請中の相手の名前
	[SerializeField] private UILabel	m_PresentListLabel;	// プレゼントの一覧(番号:種別)
	[SerializeField] private UILabel	m_PresentInfoLabel;	// 開いたプレゼントの中身
	[SerializeField] private UILabel	m_MailFoundLabel;	// 新しいメールの宛先検索で見つかった相手
	[SerializeField] private UILabel	m_MailSentLabel;	// 今日送ったメールの数
	[SerializeField] private UILabel	m_MailListLabel;	// メールの一覧(相手:件名)
	[SerializeField] private UILabel	m_MyIdLabel;		// 自分の検索ID(招待コード)
	[SerializeField] private AJUIAttachmentList	m_AttachList;	// 贈る物の一覧

	private PresentInfo m_Opened;	// 開いたプレゼント
	[SerializeField] private GameObject	m_TradeRoot;		// トレードの表示(トレードボタンで開く)
	[SerializeField] private UILabel	m_TradeLabel;		// 交換の一覧: 相手:状態(* は未読)
	[SerializeField] private UILabel	m_TradeInfoLabel;	// 選んだ(組み立て中の)交換の中身
	[SerializeField] private UIInput	m_TradeAskInput;	// 求めるカードのテンプレートID
	[SerializeField] private AJUIAttachmentList	m_SendList;		// 出す物(届いた交換では相手が出す物)
	[SerializeField] private AJUIAttachmentList	m_RequestList;	// 求める物(届いた交換では相手が求める物)

	private bool m_isConnect;	// 通信中はボタンを受け付けない
	/// <summary>
	/// Starts at -1 so the first press of the next button selects entry 0.
	/// </summary>
	private int m_TradeIdx = -1;	// 一覧で選んでいる交換

	void Start()
	{
		UIInfobar infobar = UIInfobar.Attach( INFO_BAR, UIBase );
		infobar.Init( true );
		infobar.SetBntFunction( gameObject, "BtnReturn" );
		// The flag is set before the first Reload so buttons are ignored until the lists have
		// arrived once.
		m_isConnect = true;
		Reload();
	}

	// 一度に一つの通信。終わったら一覧を取り直して表示する
	private void Connect( Action<Action<bool>> request )
	{
		if( m_isConnect ) return;
		m_isConnect = true;
		// The success flag is ignored. The flag stays raised until Reload has redrawn, so one
		// action also covers its own reload.
		request( ( bool success ) => Reload() );
	}

	private void Reload()
	{
		// Each result flag is ignored: a failed request still starts the next one, and Disp shows
		// whatever the managers hold.
		GameMng.Inst.FriendMng.RequestAllFriendList( ( bool friend ) =>
		GameMng.Inst.FriendMng.UpdateRequestList( ( bool request ) =>
		GameMng.Inst.MessageMng.RequestMessageList( ( bool mail ) =>
		GameMng.Inst.PlayerInfo.Present.RequestGetListAll( ( bool present ) =>
		GameMng.Inst.TradeMng.RequestTradeList( ( bool trade ) => {
			Disp();
			m_isConnect = false;
		} ) ) ) ) );
	}

	private void Disp()
	{
		m_FriendLabel.text = string.Join( ",", Array.ConvertAll( GameMng.Inst.FriendMng.GetFriendList(), f => f.PlayerName ) );
		m_RequestLabel.text = string.Join( ",", Array.ConvertAll( GameMng.Inst.FriendMng.GetFriendRequestList(), f => f.PlayerName ) );
		m_MailLabel.text = GameMng.Inst.MessageMng.UnreadNum.ToString();
		m_PresentLabel.text = GameMng.Inst.PlayerInfo.Present.ItemNum.ToString();
		m_PointLabel.text = GameMng.Inst.PlayerInfo.FriendCheerPoint.ToString();
		OtherPlayerInfo found = GameMng.Inst.OtherPlayerMng.DetailInfo;
		m_FoundLabel.text = ( found != null ) ? found.PlayerName : string.Empty;
		m_AppliedLabel.text = string.Join( ",", Array.ConvertAll( GameMng.Inst.FriendMng.GetFriendAppliedList(), f => f.PlayerName ) );
		m_PresentListLabel.text = string.Join( "\n", Array.ConvertAll( GameMng.Inst.PlayerInfo.Present.GetPresentList(), p => p.index + ":" + p.Type ) );
		// The opened present's entries are shown only while a present with its index is still in
		// the box; once it is received, the label empties.
		RocPresentEntry[] entries = ( m_Opened != null && GameMng.Inst.PlayerInfo.Present.GetPresentInfoByIdx( m_Opened.index ) != null ) ? m_Opened.EntryList : null;
		m_PresentInfoLabel.text = ( entries == null ) ? string.Empty : string.Join( "\n", Array.ConvertAll( entries,
			e => PresentName.GetName( e.Type, e.TemplateId ) + " " + PresentName.GetQuantity( e.Type, e.Value, e.TemplateId ) ) );
		// Player names from the search cache are UTF-8 Base64 text and are decoded here, as they
		// are in the trade list.
		m_MailFoundLabel.text = string.Join( ",", Array.ConvertAll( MailFound(), p => ZALDENEXNetAPI.UTF8Base64ToString( p.Name ) ) );
		m_MailListLabel.text = string.Join( "\n", Array.ConvertAll( GameMng.Inst.MessageMng.MessageList, m => m.PlayerName + ":" + m.Subject ) );
		m_MailSentLabel.text = GameMng.Inst.MessageMng.SendNum.ToString();
		m_MyIdLabel.text = RocPlayerSync.PlayerIDToSearchID( GameMng.Inst.PlayerInfo.PlayerID ).ToString();
		m_AttachList.Init( GameMng.Inst.TradeMng.SendAttachmentMng.GetInfoArray(), true, false, AJUIAttachmentList.EDelList.ePresent );
		// Each trade shows as name:state, with * added when IsNew is non-zero; for example, a new
		// trade in state 2 reads name:2*.
		m_TradeLabel.text = string.Join( ",", Array.ConvertAll( GameMng.Inst.TradeMng.TradeList, t => ZALDENEXNetAPI.UTF8Base64ToString( t.TargetPlayerName ) + ":" + t.State + ( t.IsNew != 0 ? "*" : "" ) ) );
		if( m_TradeRoot.activeSelf ) DispTrade();
	}

	private static string Templates( AttachmentMng list )
	{
		// Cocktails add their count after x, so card template 1001 and cocktail 20 with count 3
		// give 1001,20x3.
		return string.Join( ",", Array.ConvertAll( list.GetInfoArray(), a => a.TemplateId + ( a.isCocktail ? "x" + a.Num : "" ) ) );
	}

	// 交換の中身: 自分が出す/求める物、相手が出す/求める物。届いた交換なら一覧には相手の物を出す
	private void DispTrade()
	{
		TradeMng.TradeData info = GameMng.Inst.TradeMng.TradeInfo;
		m_TradeInfoLabel.text = "send " + Templates( info.SendList ) + " ask " + Templates( info.RequstList )
			+ " / other send " + Templates( info.OtherSendList ) + " ask " + Templates( info.OtherRequestList );
		// A trade whose other side already sends something is shown as received. Both lists then
		// show the other side's items, with false as the second argument and the eOther kinds.
		// Otherwise they show the player's own items with true and the eMy kinds.
		bool other = info.OtherSendList.GetInfoArray().Length > 0;
		m_SendList.Init( ( other ? info.OtherSendList : info.SendList ).GetInfoArray(), !other, false, other ? AJUIAttachmentList.EDelList.eOtherSend : AJUIAttachmentList.EDelList.eMySend );
		m_RequestList.Init( ( other ? info.OtherRequestList : info.RequstList ).GetInfoArray(), !other, false, other ? AJUIAttachmentList.EDelList.eOtherRequest : AJUIAttachmentList.EDelList.eMyRequest );
	}

	private void BtnTrade()
	{
		// The root is activated before Disp so that Disp also draws the trade details.
		m_TradeRoot.SetActive( true );
		Disp();
	}

	// 一覧の次の交換を読む(新しければ既読にする)
	private void BtnTradeNext()
	{
		RocTrade[] list = GameMng.Inst.TradeMng.TradeList;
		if( list.Length == 0 ) return;
		// The index wraps around: with three trades it goes 0, 1, 2 and then back to 0.
		m_TradeIdx = ( m_TradeIdx + 1 ) % list.Length;
		Connect( done => GameMng.Inst.TradeMng.RequestTradeInfo( list[m_TradeIdx], done ) );
	}

	// 名前で相手を探し、新しい交換を組み立て始める
	private void BtnTradeSearch()
	{
		string name = m_SearchInput.text.Trim();
		// The trade being built is reset even when the name is empty, and in that case no search
		// is sent.
		GameMng.Inst.TradeMng.NewTrade();
		if( name.Length > 0 ) Connect( done => GameMng.Inst.TradeMng.RequestSearch( name, done ) );
	}

	// 出すカードを選ぶ
	private void BtnTradeCard()
	{
		// No picker opens while a request is running.
		if( m_isConnect ) return;
		AJUICardSelect select = AJUICardSelect.Open( AJUICardSelect.EOpenTarget.eTrade );
		// Entering redraws only the trade details, while closing empty just disposes the picker.
		select.DidEnter += () => { select.Dispose(); DispTrade(); };
		select.DidEmpty = select.Dispose;
	}

	// 出すカクテル・求めるカクテルを選ぶ(交換の出す物・求める物を入れる先にしてから)
	private void BtnTradeItem()		{ OpenCocktailList( AJUICocktailList.EMode.eSend, GameMng.Inst.TradeMng.TradeInfo.SendList ); }
	private void BtnTradeAskItem()	{ OpenCocktailList( AJUICocktailList.EMode.eRequest, GameMng.Inst.TradeMng.TradeInfo.RequstList ); }

	// カクテルの一覧: 選んで個数を決めると一覧を閉じて表示し直す
	private void OpenCocktailList( AJUICocktailList.EMode mode, AttachmentMng active )
	{
		if( m_isConnect ) return;
		// The target list is set before the list opens so the chosen cocktail lands in it; present
		// mode passes null.
		GameMng.Inst.TradeMng.SetActiveAttachment( active );
		AJUICocktailList list = AJUICocktailList.Open( mode );
		list.DidEnter += () => { list.Dispose(); Disp(); };
		list.DidEmpty = list.Dispose;
	}

	// 求めるカード(交換できるカードのテンプレートID)を加える
	private void BtnTradeAsk()
	{
		int id;
		AttachmentMng request = GameMng.Inst.TradeMng.TradeInfo.RequstList;
		// Input that is not a number, or a template id absent from the card trade master, is
		// ignored without a message.
		if( !int.TryParse( m_TradeAskInput.text.Trim(), out id ) || !Array.Exists( ZALDENEXApp.SharedInstance.ParamManager.GetTmCardTradeList(), t => t.card_template_id == id ) ) return;
		// The second argument counts down per entry: -1 for the first requested card, and -2 when
		// one card is already listed.
		request.AddInfo( new AttachmentInfo( CardInfo.CreateCard( id, -1 - request.GetInfoArray().Length ) ) );
		DispTrade();
	}

	private void BtnTradeSend()
	{
		OtherPlayerInfo found = GameMng.Inst.OtherPlayerMng.DetailInfo;
		// Sends to the player found by the last search; the resend button passes true and the
		// trade's own target instead.
		if( found != null ) Connect( done => GameMng.Inst.TradeMng.RequestSend( found.PlayerId, false, done ) );
	}

	private void BtnTradeResend()
	{
		Connect( done => GameMng.Inst.TradeMng.RequestSend( GameMng.Inst.TradeMng.TargetPlayerId, true, done ) );
	}

	// 届いた交換を受ける: 相手の希望ごとに自分のカードを選んでから
	private void BtnTradeGain()
	{
		if( m_isConnect ) return;
		// Only card requests need a chosen card; when there are none, the trade is gained at once.
		AttachmentInfo[] request = Array.FindAll( GameMng.Inst.TradeMng.TradeInfo.OtherRequestList.GetInfoArray(), a => a.isCard );
		if( request.Length == 0 ) { Connect( GameMng.Inst.TradeMng.RequestGain ); return; }
		AJUICardSelect select = AJUICardSelect.OpenSendSelect( request );
		select.DidEnter += () => { select.Dispose(); Connect( GameMng.Inst.TradeMng.RequestGain ); };
	}

	/// <summary>
	/// These manager methods already take the done callback, so they are passed to Connect
	/// directly.
	/// </summary>
	private void BtnTradeRefuse()	{ Connect( GameMng.Inst.TradeMng.RequestRefuse ); }
	private void BtnTradeCancel()	{ Connect( GameMng.Inst.TradeMng.RequestCancel ); }
	private void BtnTradeEnd()		{ Connect( GameMng.Inst.TradeMng.RequestEnd ); }

	private FriendInfo FirstRequest()
	{
		FriendInfo[] list = GameMng.Inst.FriendMng.GetFriendRequestList();
		// Accept and refuse both act on the first incoming request only.
		return ( list.Length > 0 ) ? list[0] : null;
	}

	private void BtnAccept()
	{
		FriendInfo info = FirstRequest();
		// The same call answers the request: true accepts it and false refuses it.
		if( info != null ) Connect( done => GameMng.Inst.FriendMng.RequestResendFriendRequest( info, true, done ) );
	}

	private void BtnRefuse()
	{
		FriendInfo info = FirstRequest();
		if( info != null ) Connect( done => GameMng.Inst.FriendMng.RequestResendFriendRequest( info, false, done ) );
	}

	// 最初のフレンドを解除する
	private void BtnRemove()
	{
		FriendInfo[] list = GameMng.Inst.FriendMng.GetFriendList();
		if( list.Length > 0 ) Connect( done => GameMng.Inst.FriendMng.RequestRemoveFriend( list[0], done ) );
	}

	// 最初の申請中の相手への申請を取り下げる
	private void BtnWithdraw()
	{
		FriendInfo[] list = GameMng.Inst.FriendMng.GetFriendAppliedList();
		if( list.Length > 0 ) Connect( done => GameMng.Inst.FriendMng.RequestRemoveFriendApplied( list[0], done ) );
	}

	// まだ今日応援していないフレンドを一人応援する
	private void BtnCheer()
	{
		// Picks the first friend whose IsCheer is false; when there is none, nothing is sent.
		FriendInfo info = Array.Find( GameMng.Inst.FriendMng.GetFriendList(), f => !f.IsCheer );
		if( info != null ) Connect( done => GameMng.Inst.FriendMng.RequestFriendCheer( info.PlayerId, done ) );
	}

	private void BtnGacha()
	{
		Connect( GameMng.Inst.FriendMng.RequestFriendConsumePoint );
	}

	private void BtnSearch()
	{
		string name = m_SearchInput.text.Trim();
		if( name.Length > 0 ) Connect( done => GameMng.Inst.FriendMng.RequestFriendSearch( name, done ) );
	}

	// 検索で見つかった相手にフレンド申請
	private void BtnApply()
	{
		OtherPlayerInfo found = GameMng.Inst.OtherPlayerMng.DetailInfo;
		// The message text goes out as typed, without trimming.
		if( found != null ) Connect( done => GameMng.Inst.FriendMng.RequestSendFriendRequest( found.PlayerId, m_MessageInput.text, done ) );
	}

	// 最初の未読メールを既読にして、その相手に返信する
	private void BtnReply()
	{
		MessageInfo mail = Array.Find( GameMng.Inst.MessageMng.MessageList, m => m.isNew );
		string text = m_MessageInput.text.Trim();
		if( mail == null || text.Length == 0 ) return;
		// The reply is sent only after marking the mail read succeeds. A failed read ends with
		// done(false), which still reloads.
		Connect( done => GameMng.Inst.MessageMng.RequestSetReadMessage( mail, ( bool read ) => {
			if( !read ) { done( false ); return; }
			// The reply keeps the original subject.
			GameMng.Inst.MessageMng.RequestSendMessage( mail, mail.Subject, text, done );
		} ) );
	}

	// 最初のメールを消す
	private void BtnMailDelete()
	{
		MessageInfo[] mails = GameMng.Inst.MessageMng.MessageList;
		if( mails.Length > 0 ) Connect( done => GameMng.Inst.MessageMng.RequestRemoveMessage( mails[0], done ) );
	}

	// 新しいメールの宛先を名前で探す
	private void BtnMailSearch()
	{
		string name = m_SearchInput.text.Trim();
		if( name.Length > 0 ) Connect( done => GameMng.Inst.MessageMng.RequestPlayerSearch( name, done ) );
	}

	private RocPlayerSearch[] MailFound()
	{
		RocPlayerSearchList found = ZALDENEXNetManager.SharedInstance.NetCaches[ServerClassCode.RocPlayerSearchList] as RocPlayerSearchList;
		// Reads the shared search cache, so the result reflects whichever player search last
		// filled it, and it is empty when nothing is cached.
		return ( found != null && found.PlayerList != null ) ? found.PlayerList : new RocPlayerSearch[0];
	}

	// 宛先検索で見つかったフレンドに新しいメールを送る(件名は本文のまま)
	private void BtnMailNew()
	{
		// The recipient is the first entry of the friend manager's message list whose player id
		// appears among the search hits.
		MessageInfo to = Array.Find( GameMng.Inst.FriendMng.GetMessageInfoList(), m => Array.Exists( MailFound(), p => p.PlayerId == m.PlayerId ) );
		string text = m_MessageInput.text.Trim();
		// The trimmed text is used as both subject and body.
		if( to != null && text.Length > 0 ) Connect( done => GameMng.Inst.MessageMng.RequestSendMessage( to, text, text, done ) );
	}

	// 最初のプレゼントを開いて中身を見る
	private void BtnOpen()
	{
		PresentInfo[] list = GameMng.Inst.PlayerInfo.Present.GetPresentList();
		// This check runs before m_Opened changes, so a running request keeps the present it was
		// started for.
		if( m_isConnect || list.Length == 0 ) return;
		m_Opened = list[0];
		Connect( done => GameMng.Inst.PlayerInfo.Present.RequestGetPresentInfo( m_Opened, done ) );
	}

	// 開いたプレゼントだけを受け取る
	private void BtnGet()
	{
		PresentInfo info = m_Opened;
		// Only a present that is still in the box under its index can be received.
		if( info != null && GameMng.Inst.PlayerInfo.Present.GetPresentInfoByIdx( info.index ) != null ) Connect( done => GameMng.Inst.PlayerInfo.Present.RequestRecievePresent( info, done ) );
	}

	// 贈るカードを選ぶ(選んだカードは贈る物の一覧に並ぶ)
	private void BtnPresentCard()
	{
		if( m_isConnect ) return;
		AJUICardSelect select = AJUICardSelect.Open( AJUICardSelect.EOpenTarget.ePresent );
		select.DidEnter += () => { select.Dispose(); Disp(); };
		select.DidEmpty = select.Dispose;
	}

	// 贈るカクテルを選ぶ
	private void BtnPresentItem()	{ OpenCocktailList( AJUICocktailList.EMode.ePresent, null ); }

	// 贈る物を最初のフレンドへ、申請・メールの文を添えて贈る
	private void BtnPresentSend()
	{
		PresentInfo[] to = GameMng.Inst.FriendMng.GetPresentInfoList();
		AttachmentMng attach = GameMng.Inst.TradeMng.SendAttachmentMng;
		// Needs at least one friend and at least one item to send.
		if( to.Length == 0 || attach.GetInfoArray().Length == 0 ) return;
		Connect( done => GameMng.Inst.PlayerInfo.Present.RequesetSendPresent( to[0].PlayerId, m_MessageInput.text, new AttachmentEncoder( attach.GetInfoArray() ), ( bool success ) => {
			// Sent items leave the list only on success, so a failed send keeps them for another
			// try.
			if( success ) Array.ForEach( attach.GetInfoArray(), attach.RemoveInfo );
			done( success );
		} ) );
	}

	// プレゼントをすべて受け取る
	private void BtnReceive()
	{
		// The second flag is dropped; only success is passed on.
		Connect( done => GameMng.Inst.PlayerInfo.Present.RequestAllRecieve( ( bool success, bool gained ) => done( success ) ) );
	}

	private void BtnReturn()
	{
		// Leaving for home is refused while a request is running.
		if( !m_isConnect ) AppMng.Inst.SetNextScene( Define.EScene.eHome );
	}
}
