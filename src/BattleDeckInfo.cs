using System.Collections.Generic;
using BattleDefine;

/// <summary>
/// One side's deck in a card battle: the player's arena deck or the rival's cards from the
/// battle reply.
/// </summary>
public class BattleDeckInfo
{
	/// <summary>デッキ内の1枠</summary>
	public class Member
	{
		public Member( BattleLogCard card )
		{
			Card = card;
		}
		public BattleLogCard Card { get; private set; }
	}

	public BattleDeckInfo( DeckInfo deck )
	{
		List<Member> list = new List<Member>();
		for( int i = 0; i < deck.DeckNum; ++i )
		{
			CardInfo card = deck.GetCardByIdx( i );
			if( card != null )
			{
				list.Add( new Member( new BattleLogCard( card ) ) );
			}
		}
		Card = list.ToArray();
	}

	public BattleDeckInfo( ZALDENEX.Net.RocColosseumRivalCard[] cards )
	{
		Card = new Member[ cards.Length ];
		for( int i = 0; i < cards.Length; ++i )
		{
			Card[i] = new Member( new BattleLogCard( cards[i] ) );
		}
	}

	public Member[] Card { get; private set; }
	public int CardNum { get { return Card.Length; } }
}
