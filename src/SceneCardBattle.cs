/*
 * Replays a colosseum battle log as text. Start builds the two decks: the player's field or arena
 * deck against the rival deck. It turns each log row into an IBattleLogInfo and starts Replay.
 * Replay shows each event for EVENT_WAIT seconds, then the win or lose text and the next button.
 * In the tutorial a scripted log replaces the server's and the battle is marked won. m_Events and
 * m_Rows are kept in the same order, so index i of each describes the same event. BtnNext picks
 * the following scene from tutorial state and the mission flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BattleDefine;

/// <summary>
/// カードバトル: replays the battle log of the last colosseum battle (the player's arena deck against the
/// rival's cards), one event at a time, then shows win or lose (GameMng.CurrentCardBattleWin) and goes back
/// to the colosseum. Skip jumps to the end. In the tutorial the rival is a scripted one (Oliver or an arena rival).
/// </summary>
public class SceneCardBattle : SceneBase
{
	private static readonly float EVENT_WAIT = 0.5f;	// 1イベントの表示時間

	[SerializeField] private UILabel m_LabelPlayer1 = null;	// 自分の場のカード
	[SerializeField] private UILabel m_LabelPlayer2 = null;	// 相手の場のカード
	[SerializeField] private UILabel m_LabelEvent = null;
	[SerializeField] private UILabel m_LabelResult = null;
	[SerializeField] private GameObject m_ButtonNext = null;

	private BattleDeckInfo[] m_Decks;
	private List<IBattleLogInfo> m_Events = new List<IBattleLogInfo>();
	private List<object[]> m_Rows = new List<object[]>();	// 各イベントのログ行
	private bool m_IsSkip = false;

	/// <summary>再生するイベント(ログの順)</summary>
	public List<IBattleLogInfo> Events { get { return m_Events; } }

	void Start()
	{
		ColosseumMng mng = GameMng.Inst.ColosseumMng;
		PlayerDeckInfo deck = GameMng.Inst.PlayerInfo.Deck;
		// Index 0 is player 1 and index 1 is player 2. ToLogData and Show index this array with
		// (int)EBattlePlayer, so the order must match those values.
		m_Decks = new BattleDeckInfo[] { new BattleDeckInfo( IsVsOliver ? deck.FieldDeck : deck.ArenaDeck ), mng.RivalDeck };
		// A missing log gives an empty array, so the replay goes straight to the result.
		object[] rows = ( mng.BattleLog != null ) ? mng.BattleLog : new object[0];
		if( !TutorialMng.Inst.IsEnd && TutorialMng.Inst.Colosseum.BattleDeck != null )
		{
			// チュートリアルの相手はカードを持たない台本の相手: 自分のカードが出て攻撃し、勝つ
			m_Decks[1] = new BattleDeckInfo( new ZALDENEX.Net.RocColosseumRivalCard[0] );
			// The scripted rows are built from the player's own card count, so every card-in and
			// attack index stays inside m_Decks[0].
			rows = ScriptedLog( m_Decks[0].CardNum );
			m_LabelPlayer2.text = Localization.Localize( TutorialMng.Inst.Colosseum.BattleDeck.enemy_name );
			GameMng.Inst.CurrentCardBattleWin = true;
		}
		IBattleLogData next = null;
		// Rows are walked from last to first so each event can be given the data of the row after
		// it. For rows A, B, C: C gets next null, B gets C, A gets B. Inserting at 0 keeps both
		// lists in log order.
		for( int i = rows.Length - 1; i >= 0; --i )
		{
			// Each log element is itself a row array whose first field is the event id.
			object[] row = (object[])rows[i];
			BattleLogData data = ToLogData( row );
			m_Events.Insert( 0, ToEvent( (EBattleEvent)Convert.ToInt32( row[0] ), data, next ) );
			m_Rows.Insert( 0, row );
			next = data;
		}
		m_ButtonNext.SetActive( false );
		m_LabelResult.text = string.Empty;
		StartCoroutine( Replay() );
	}

	/// <summary>フィールドでのオリバーとの対決(チュートリアルでその段階が済む前)</summary>
	private static bool IsVsOliver { get { return !TutorialMng.Inst.IsDone( TutorialDefine.ETutorialRivision.eVsOliverComplete ); } }

	/// <summary>オリバーとの対決へ: 台本の相手を読み込んでカードバトルへ</summary>
	public static void VsOliver()
	{
		TutorialMng.Inst.Colosseum.Init();
		TutorialMng.Inst.Colosseum.Load( BattleMng.OLIVER_DECK, ( success ) => {
			GameMng.Inst.isColosseumBattle = false;
			AppMng.Inst.SetNextScene( Define.EScene.eCardBattle, 0.3f, 0.1f, 0.3f );
		} );
	}

	/// <summary>台本のログ: 自分のカードの登場、相手の攻撃、自分のカードの攻撃、終了</summary>
	private static object[] ScriptedLog( int cardNum )
	{
		List<object> rows = new List<object>();
		for( int i = 0; i < cardNum; ++i )
		{
			// Six fields only: event, player, card index, ability id 0, status index 0 and attack
			// count (0 for entry, 1 for attacks). Show therefore prints no damage or HP for these
			// rows.
			rows.Add( new object[] { (int)EBattleEvent.eCardIn, (int)EBattlePlayer.ePlayer1, i, 0, 0, 0 } );
		}
		// Card index -1 means no card; ToLogData gives a null card for it.
		rows.Add( new object[] { (int)EBattleEvent.eAttack, (int)EBattlePlayer.ePlayer2, -1, 0, 0, 1 } );
		for( int i = 0; i < cardNum; ++i )
		{
			rows.Add( new object[] { (int)EBattleEvent.eAttack, (int)EBattlePlayer.ePlayer1, i, 0, 0, 1 } );
		}
		rows.Add( new object[] { (int)EBattleEvent.eEnd, (int)EBattlePlayer.ePlayer1, -1, 0, 0, 0 } );
		return rows.ToArray();
	}

	/// <summary>Row: [event, player, card index, ability template id, status index, attack count, value, HP] (the server's
	/// rows add the damage or HP healed and the HP left of the card it fell on)</summary>
	private BattleLogData ToLogData( object[] row )
	{
		EBattlePlayer player = (EBattlePlayer)Convert.ToInt32( row[1] );
		int cardIdx = Convert.ToInt32( row[2] );
		BattleDeckInfo deck = m_Decks[(int)player];
		// A missing deck or an index outside the deck, such as -1, gives a null card instead of an
		// exception.
		BattleLogCard card = ( deck != null && cardIdx >= 0 && cardIdx < deck.CardNum ) ? deck.Card[cardIdx].Card : null;
		return new BattleLogData( player, cardIdx, card, Convert.ToInt32( row[3] ), Convert.ToInt32( row[4] ), Convert.ToInt32( row[5] ) );
	}

	private static IBattleLogInfo ToEvent( EBattleEvent ev, BattleLogData data, IBattleLogData next )
	{
		switch( ev )
		{
		case EBattleEvent.eCardIn:	return new BattleLogInfoEntree( data );
		case EBattleEvent.eAttack:	return new BattleLogInfoAttack( data );
		// Only ability events take next, the data of the following row.
		case EBattleEvent.eAbility:	return new BattleLogInfoAbility( data, next );
		case EBattleEvent.ePoison:	return new BattleLogInfoPoison( data );
		case EBattleEvent.eRepeat:	return new BattleLogInfoRepeat( data );
		}
		// eEnd and any event id not listed above both become an end event.
		return new BattleLogInfoEnd();
	}

	IEnumerator Replay()
	{
		for( int i = 0; i < m_Events.Count; ++i )
		{
			Show( m_Events[i], m_Rows[i] );
			// Skip only drops the waits; every event is still shown, so the labels end on the last
			// event of the log.
			if( !m_IsSkip )
			{
				yield return new WaitForSeconds( EVENT_WAIT );
			}
		}
		// The outcome comes from GameMng.CurrentCardBattleWin, not from the log.
		m_LabelResult.text = Localization.Localize( GameMng.Inst.CurrentCardBattleWin ? "CARDBATTLE_RESULT_WIN" : "CARDBATTLE_RESULT_LOSE" );
		m_ButtonNext.SetActive( true );
	}

	/// <summary>場のカード名とイベントの表示: 結果、アビリティ名とバフ、攻撃回数、ダメージ(回復量)と残りHP</summary>
	private void Show( IBattleLogInfo info, object[] row )
	{
		BattleLogInfoEntree entree = info as BattleLogInfoEntree;
		if( entree != null )
		{
			// An entry event indexes the deck directly, so a card-in row must point at a real card
			// of that player's deck.
			BattleLogCard card = m_Decks[(int)entree.PlayerIdx].Card[entree.CardIdx].Card;
			UILabel label = ( entree.PlayerIdx == EBattlePlayer.ePlayer1 ) ? m_LabelPlayer1 : m_LabelPlayer2;
			string name = LocalizeName.CardName( card.TemplateID );
			// Without a localized name the template id is shown in its place, followed by " Lv"
			// and the level.
			label.text = ( ( name.Length > 0 ) ? name : card.TemplateID.ToString() ) + " Lv" + card.Level;
		}
		// The key is the enum name without its first letter, upper-cased: eCardIn becomes
		// CARDBATTLE_EVENT_CARDIN.
		string text = Localization.Localize( "CARDBATTLE_EVENT_" + info.BattleEvent.ToString().Substring( 1 ).ToUpper() ) + " " + info.GetBattleEventResult().ToString();
		BattleLogInfoAbility ability = info as BattleLogInfoAbility;
		BattleLogInfoRepeat repeat = info as BattleLogInfoRepeat;
		// Ability id 0 in field 3 means the row has no ability.
		AbilityInfo abilityInfo = ( Convert.ToInt32( row[3] ) != 0 ) ? new AbilityInfo( Convert.ToInt32( row[3] ) ) : null;
		if( abilityInfo != null )
		{
			text += " " + ( ( abilityInfo.Name.Length > 0 ) ? abilityInfo.Name : abilityInfo.TemplateID.ToString() );
		}
		if( ability != null && ability.IsBuf() )
		{
			foreach( EBattleEnhanceTextId buf in ability.GetBufText() )
			{
				text += ( buf != EBattleEnhanceTextId.eNone ) ? " " + buf.ToString().Substring( 1 ) : string.Empty;
			}
		}
		if( repeat != null )
		{
			text += " x" + repeat.AttackCount;
		}
		// Only rows longer than seven fields carry value and HP in fields 6 and 7. The scripted
		// six-field rows and end events skip this.
		if( row.Length > 7 && !( info is BattleLogInfoEnd ) )
		{
			text += " " + row[6] + " HP " + row[7];
		}
		m_LabelEvent.text = text;
	}

	/// <summary>スキップボタン</summary>
	void BtnSkip()
	{
		m_IsSkip = true;
	}

	/// <summary>次へボタン: コロシアムへ戻る</summary>
	void BtnNext()
	{
		m_ButtonNext.SetActive( false );
		if( !TutorialMng.Inst.IsEnd && IsVsOliver )
		{
			// オリバーとの対決が済んだ: チュートリアルを進めてホームへ
			TutorialMng.Inst.RequestPlayerIncrementTutorial( TutorialDefine.ETutorialRivision.eVsOliverComplete, () => AppMng.Inst.SetNextScene( Define.EScene.eHome, 0.3f, 0.1f, 0.3f ) );
			return;
		}
		// ミッションの戦闘部屋からならミッションへ戻る
		if( GameMng.Inst.MissionInfo.isBattle || !TutorialMng.Inst.IsEnd )
		{
			AppMng.Inst.SetNextScene( GameMng.Inst.MissionInfo.isBattle ? Define.EScene.eMission : Define.EScene.eColosseum, 0.3f, 0.1f, 0.3f );
			return;
		}
		// コロシアム最新情報(開催状態)を取得の上、戻る
		SceneColosseum.GoToColosseum( () => AppMng.Inst.SetNextScene( Define.EScene.eColosseum, 0.3f, 0.1f, 0.3f ) );
	}
}
