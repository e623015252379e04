// Stand-in for the game's server: one account and its player (saved with the server's state).
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace ZALDENEXServer
{
	/// <summary>
	/// An account (the client's account id) and, once PLAYER_CREATE succeeded, its player. Times are unix seconds.
	/// </summary>
	public partial class Account
	{
		public class Card
		{
			public int Index;			// the unique card index (RocCard.Index)
			public int TemplateId;
			public int Personality;
			public int Level;
			public int LevelMax;
			public int Exp;
			public int[] Abilities;
			public bool IsNew;
			public ulong RegisterDate;
		}

		public class Item
		{
			public int Index;
			public int TemplateId;
			public int Count;
		}

		public class Present
		{
			public int Index;
			public int Type;
			public ulong RegisterDate;
			public int[] Values;		// RocPresentInfo Value0..Value3
		}

		public const int DECK_SIZE = 10;	// DeckInfo.Capacity
		public const int NO_CARD = -1;		// DeckInfo.InvalidId

		public Account( string accountId )
		{
			AccountId = accountId;
			Cards = new List<Card>();
			Items = new List<Item>();
			Presents = new List<Present>();
			Decks = new int[2][];	// 0: field, 1: colosseum
			for( int i = 0; i < Decks.Length; i++ ) {
				Decks[i] = new int[DECK_SIZE];
				for( int j = 0; j < DECK_SIZE; j++ ) {
					Decks[i][j] = NO_CARD;
				}
			}
		}

		[JsonInclude] public string AccountId { get; private set; }
		public string DeviceToken;
		public int PlayerId;			// 0 until the player is created
		public ulong SearchId;
		public int InvitedBy;			// the inviting player's id, 0 for none
		public string Name;
		public int Icon;
		public int Level;
		public int Exp;
		public int Gp;
		public int Coin;
		public int Hp;
		public int MaxHp;
		public ulong HpDate;
		public int MaxCard;
		public int MaxFriend;
		public int NormalTicket;
		public int SpecialTicket;
		public int ColosseumTicket;
		public int TutorialCount;
		public int BirthType;			// 0 under twenty, 1 twenty or older
		public ulong CreateDate;
		public long LastLoginDay = -1;	// unix day of the last login
		public int LoginDays;			// days logged in
		public long LoginBonusDay = -1;	// unix day of the last login bonus taken
		public long LoginCampaignDay = -1;	// unix day of the last login campaign look-up
		public Dictionary<int, int> CampaignDays = new Dictionary<int, int>();	// login campaign id: days claimed
		public int NextIndex = 1;		// next card / item / present index
		[JsonInclude] public List<Card> Cards { get; private set; }
		[JsonInclude] public List<Item> Items { get; private set; }
		[JsonInclude] public List<Present> Presents { get; private set; }
		[JsonInclude] public int[][] Decks { get; private set; }

		[JsonIgnore] public bool IsCreated { get { return PlayerId > 0; } }

		/// <summary>The card's position in the deck (0 field, 1 colosseum), -1 when it is not in it.</summary>
		public int DeckPosition( int deck, int index )
		{
			return System.Array.IndexOf( Decks[deck], index );
		}
	}
}
