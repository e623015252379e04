/*
 * Checks that the client's player model holds what the server account holds after each fetch
 * command goes through the client's request path, and that a reply it cannot read becomes a
 * network error. Each test creates a player with NewPlayer and edits the server-side account Me
 * first. It then calls Fetch, so the reply carries the edited values into GameMng.Inst.PlayerInfo
 * before the assertions run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using ZALDENEX;
using ZALDENEX.Net;
using ZALDENEXServer;

namespace ZALDENEXTests
{
	// The player's model as the login fetch chain and later replies fill it, through the client's own request path.
	public class PlayerModelTests : GameTestBase
	{
		/// <summary>
		/// ok stays null until the callback runs, so the first assertion fails if no reply arrives
		/// in time and the second fails if the reply reports failure.
		/// </summary>
		static void Fetch( NetCommand command )
		{
			bool? ok = null;
			ZALDENEXNetAPI.Send( command.ToRequest(), r => ok = r );
			Assert.True( Until( () => ok.HasValue ) );
			Assert.True( ok.Value );
		}

		[Fact]
		public void CardListSortsByLevelBothWaysAndFiltersByAttribute()
		{
			Assert.True( NewPlayer() );
			// Levels 9 and 4 must be the top two, so the test expects every other starting card
			// below level 4.
			Me.Cards[ 1 ].Level = 9;
			Me.Cards[ 3 ].Level = 4;
			Fetch( NetCommand.REQ_API_CARD_GET_LIST );
			CardInfo[] cards = GameMng.Inst.PlayerInfo.Card.GetCardAry();

			List<CardInfo> high = CardSort.Sort( cards, CardSort.ESortOrder.eLevel_Hi, CardSort.ESortAttr.eAll );
			List<CardInfo> low = CardSort.Sort( cards, CardSort.ESortOrder.eLevel_Low, CardSort.ESortAttr.eAll );
			Assert.Equal( new[] { 9, 4 }, new[] { high[ 0 ].Level, high[ 1 ].Level } );
			Assert.Equal( 9, low[ low.Count - 1 ].Level );
			// eAll filters nothing out, so sorting keeps every card.
			Assert.Equal( cards.Length, high.Count );

			// The card's attribute is cast through int into the filter enum, so this relies on
			// both enums sharing numeric values.
			CardSort.ESortAttr attr = (CardSort.ESortAttr)(int)high[ 0 ].BaseCard.Attr;
			List<CardInfo> only = CardSort.Sort( cards, CardSort.ESortOrder.eLevel_Hi, attr );
			// The filtered count must match a plain count over the same array, and the next line
			// checks that no other attribute slipped in.
			Assert.Equal( Array.FindAll( cards, c => (int)c.BaseCard.Attr == (int)attr ).Length, only.Count );
			Assert.True( only.TrueForAll( c => (int)c.BaseCard.Attr == (int)attr ) );
		}

		[Fact]
		public void DeckSlotZeroIsTheFieldDeckAndSlotOneTheArenaDeck()
		{
			Assert.True( NewPlayer() );
			// One card and then nine NO_CARD slots, so the arena deck has ten slots with one
			// filled.
			int[] arena = { Me.Cards[ 4 ].Index, Account.NO_CARD, Account.NO_CARD, Account.NO_CARD, Account.NO_CARD,
				Account.NO_CARD, Account.NO_CARD, Account.NO_CARD, Account.NO_CARD, Account.NO_CARD };
			Me.Decks[ 1 ] = arena;
			Fetch( NetCommand.REQ_API_DECK_GET_LIST );
			PlayerDeckInfo decks = GameMng.Inst.PlayerInfo.Deck;

			Assert.Equal( Me.Decks[ 0 ][ 0 ], decks.FieldDeck.GetCardIDAry()[ 0 ] );
			Assert.Equal( Me.Cards[ 4 ].Index, decks.ArenaDeck.GetCardIDAry()[ 0 ] );
			// DeckNum counts only filled slots: one card and nine NO_CARD entries give 1.
			Assert.Equal( 1, decks.ArenaDeck.DeckNum );
			Assert.True( decks.IsFindInDeck( GameMng.Inst.PlayerInfo.Card.GetCardByID( Me.Decks[ 0 ][ 0 ] ) ) );
		}

		[Fact]
		public void GearWornByACardIsOnItUntilPurged()
		{
			Assert.True( NewPlayer() );
			int wearer = Me.Cards[ 0 ].Index;
			// The link is written on both sides: the gear records its wearer, and the wearer's
			// growth record points back at gear index 1.
			Me.Equips.Add( new Account.Equip { Index = 1, TemplateId = 1, LevelMax = 5, Card = wearer } );
			Me.GrowthOf( wearer ).Equip = 1;
			Fetch( NetCommand.REQ_API_EQUIP_GET_LIST );
			Fetch( NetCommand.REQ_API_CARD_GET_LIST );

			CardInfo card = GameMng.Inst.PlayerInfo.Card.GetCardByID( wearer );
			EquipInfo gear = GameMng.Inst.PlayerInfo.Equip.EquipItems[ 0 ];
			Assert.True( card.IsEquipped );
			Assert.Equal( 1, card.EquippedIndex );
			Assert.Equal( wearer, gear.EquippedCardIndex );

			// PurgeEquip clears IsEquipped on the same CardInfo object fetched above, without
			// another fetch.
			GameMng.Inst.PlayerInfo.Card.PurgeEquip( gear );
			Assert.False( card.IsEquipped );
		}

		[Fact]
		public void ValuesFollowThePlayerSync()
		{
			Assert.True( NewPlayer() );
			Me.Coin = 77;
			Me.ColosseumTicket = 3;
			Fetch( NetCommand.REQ_API_PLAYER_GET_SYNC );
			Assert.Equal( 77, GameMng.Inst.PlayerInfo.Value.Coin );
			Assert.Equal( 3, GameMng.Inst.PlayerInfo.Value.ColosseumTicket );
		}

		[Fact]
		public void UnreadableReplyIsANetworkErrorWithNothingApplied()
		{
			// These bytes are not a reply the response can parse, so it reports NETWORK_ERROR and
			// holds no result objects.
			NetResponse res = new NetResponse( new byte[] { 0x94, 0x00, 0xcf, 0x01 } );
			Assert.Equal( ServerResultCode.NETWORK_ERROR, res.ResultCode );
			Assert.Empty( res.ResultObjects );
		}
	}
}
