// Stand-in for the game's server: an account's card growth (drinks, re-death), its gear and what the card commands change.
using System.Collections.Generic;

namespace ZALDENEXServer
{
	public partial class Account
	{
		/// <summary>What a card gained beyond its Account.Card row.</summary>
		public class CardGrowth
		{
			public int[] Ext = new int[6];	// drink rises: hp, mp, atk, def, spd, int (CocktailDefine.EStatus - 1)
			public int ReincarnateCount;
			public int ReincarnatePoint;
			public int Equip = NO_CARD;		// the equipment index worn, -1 none
		}

		public class Equip
		{
			public int Index;
			public int TemplateId;
			public int Level = 1;
			public int LevelMax;
			public bool Favorite;
			public bool IsNew = true;
			public ulong RegisterDate;
			public int Card = NO_CARD;		// the card index wearing it, -1 none
		}

		public Dictionary<int, CardGrowth> Growth = new Dictionary<int, CardGrowth>();	// card index: growth
		public List<Equip> Equips = new List<Equip>();

		public Card FindCard( int index )
		{
			return Cards.Find( c => c.Index == index );
		}

		public CardGrowth GrowthOf( int index )
		{
			CardGrowth g;
			if( !Growth.TryGetValue( index, out g ) ) {
				Growth[index] = g = new CardGrowth();
			}
			return g;
		}

		/// <summary>Removes the card from the cards, the decks and its equipment.</summary>
		public void RemoveCard( int index )
		{
			Cards.RemoveAll( c => c.Index == index );
			foreach( int[] deck in Decks ) {
				int pos = System.Array.IndexOf( deck, index );
				if( pos >= 0 ) {
					deck[pos] = NO_CARD;
				}
			}
			Equip e = Equips.Find( q => q.Card == index );
			if( e != null ) {
				e.Card = NO_CARD;
			}
			Growth.Remove( index );
		}
	}
}
