using System;
using UnityEngine;

/// <summary>
/// アジト(フッターのアクセス): フレンド・申請・メール・プレゼントボックスを取り直して並べる。
/// 申請の承認/拒否、応援、応援ポイントのガチャ、名前検索と申請、メールの既読と返信、プレゼントの一括受け取り。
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

	private bool m_isConnect;	// 通信中はボタンを受け付けない

	void Start()
	{
		UIInfobar infobar = UIInfobar.Attach( INFO_BAR, UIBase );
		infobar.Init( true );
		infobar.SetBntFunction( gameObject, "BtnReturn" );
		m_isConnect = true;
		Reload();
	}

	// 一度に一つの通信。終わったら一覧を取り直して表示する
	private void Connect( Action<Action<bool>> request )
	{
		if( m_isConnect ) return;
		m_isConnect = true;
		request( ( bool success ) => Reload() );
	}

	private void Reload()
	{
		GameMng.Inst.FriendMng.RequestAllFriendList( ( bool friend ) =>
		GameMng.Inst.FriendMng.UpdateRequestList( ( bool request ) =>
		GameMng.Inst.MessageMng.RequestMessageList( ( bool mail ) =>
		GameMng.Inst.PlayerInfo.Present.RequestGetListAll( ( bool present ) => {
			Disp();
			m_isConnect = false;
		} ) ) ) );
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
	}

	private FriendInfo FirstRequest()
	{
		FriendInfo[] list = GameMng.Inst.FriendMng.GetFriendRequestList();
		return ( list.Length > 0 ) ? list[0] : null;
	}

	private void BtnAccept()
	{
		FriendInfo info = FirstRequest();
		if( info != null ) Connect( done => GameMng.Inst.FriendMng.RequestResendFriendRequest( info, true, done ) );
	}

	private void BtnRefuse()
	{
		FriendInfo info = FirstRequest();
		if( info != null ) Connect( done => GameMng.Inst.FriendMng.RequestResendFriendRequest( info, false, done ) );
	}

	// まだ今日応援していないフレンドを一人応援する
	private void BtnCheer()
	{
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
		if( found != null ) Connect( done => GameMng.Inst.FriendMng.RequestSendFriendRequest( found.PlayerId, m_MessageInput.text, done ) );
	}

	// 最初の未読メールを既読にして、その相手に返信する
	private void BtnReply()
	{
		MessageInfo mail = Array.Find( GameMng.Inst.MessageMng.MessageList, m => m.isNew );
		string text = m_MessageInput.text.Trim();
		if( mail == null || text.Length == 0 ) return;
		Connect( done => GameMng.Inst.MessageMng.RequestSetReadMessage( mail, ( bool read ) => {
			if( !read ) { done( false ); return; }
			GameMng.Inst.MessageMng.RequestSendMessage( mail, mail.Subject, text, done );
		} ) );
	}

	// プレゼントをすべて受け取る
	private void BtnReceive()
	{
		Connect( done => GameMng.Inst.PlayerInfo.Present.RequestAllRecieve( ( bool success, bool gained ) => done( success ) ) );
	}

	private void BtnReturn()
	{
		if( !m_isConnect ) AppMng.Inst.SetNextScene( Define.EScene.eHome );
	}
}
