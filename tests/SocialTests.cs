/*
 * Drives the social screens by UI taps against the in-process game server, then checks the
 * accounts in Server.State after each step: avatar select, friend requests and cheers, mail,
 * presents, the cheer-point gacha and trades of cards and drinks. Veteran makes a new player past
 * the tutorial and waits at Home. ToAzito and ToCharSelect move between screens, and TapAndWait
 * taps and then waits for a label and for the net manager to go idle. DismissError, PickCard and
 * PickDrink step through the modal dialogs in order. In friend records 3 marks friends on both
 * sides, while a request waits with 1 on the sender's record and 2 on the receiver's.
 */
using System;
using UnityEngine;
using Xunit;
using ZALDENEX;
using ZALDENEXServer;

namespace ZALDENEXTests
{
	// Player icon select, and the Access hub (Azito): friends, cheers, mail and presents, with a second player in the server.
	public class SocialTests : GameTestBase
	{
		/// <summary>
		/// ICON_OPEN is shown as CharPanel02 and can be worn. ICON_LOCKED is shown as CharPanel03
		/// and is refused by the server.
		/// </summary>
		const int ICON_OPEN = 0x0F000001, ICON_LOCKED = 0x0F000002;

		static string Text( string path ) { return GameObject.Find( path ).GetComponent<UILabel>().text; }

		/// <summary>
		/// Settled waits for a current scene and for UI input to be unlocked, so the next tap is
		/// not swallowed.
		/// </summary>
		static bool Settled() { return Until( () => GameMng.Inst.Scene != null && !MCUIManager.SharedInstance.LockInput ); }

		// One of the stand-in's other players (server.json otherPlayers).
		Account Named( string name ) { return Server.State.Players.Find( p => p.Name == name ); }

		/// <summary>
		/// Adds a fresh account under the key "other-" plus the name and registers it as a player
		/// so name searches find it.
		/// </summary>
		Account Other( string name )
		{
			Account o = Server.State.AddAccount( "other-" + name );
			o.Name = name;
			o.Level = 1;
			o.MaxFriend = 20;
			Server.State.AddPlayer( o );
			return o;
		}

		void Befriend( Account other )
		{
			// Both sides are written straight into server state with State 3, so no request and
			// accept round trip happens; the client learns of it only from a later fetch of friend
			// data.
			Me.Friends[other.PlayerId] = new Account.Friend { State = 3 };
			other.Friends[Me.PlayerId] = new Account.Friend { State = 3 };
		}

		bool Veteran()
		{
			if( !NewPlayer() ) return false;
			// 12 marks the tutorial as done. The resync then lets Home show its veteran layout.
			Me.TutorialCount = 12;
			bool done = false;
			AccessMng.RequestSynchroPlayerData( ok => done = ok );
			// The result is taken before the 30-frame pause and returned after it, so a failed
			// wait still lets the frames run.
			bool home = Until( () => done && GameMng.Inst.ThisScene<SceneHome>() != null && UIFooter.SharedInstance != null && !UIFooter.TryMoveCheck() );
			Frames( 30 );
			return home;
		}

		// The colosseum's Chara button: the avatar list, then the select screen.
		void ToCharSelect()
		{
			Tap( "Button_colosseum" );
			Assert.True( Until( () => GameObject.Find( "Button_Chara" ) != null ) && Settled() );
			Tap( "Button_Chara" );
			Assert.True( Until( () => GameMng.Inst.ThisScene<CharSelect>() != null ) && Settled() );
		}

		void ToAzito()
		{
			Tap( "Button_access" );
			Assert.True( Until( () => GameMng.Inst.ThisScene<SceneAzito>() != null ) && Settled() );
			// A non-empty present count means Azito's first load has arrived.
			Assert.True( Until( () => Text( "UI/Label_Present" ).Length > 0 ) );
		}

		void TapAndWait( string button, Func<bool> cond )
		{
			Tap( button );
			// Waiting for IsReady as well keeps the next tap from racing the screen's own reload
			// request.
			Assert.True( Until( () => cond() && ZALDENEXNetManager.IsReady ) );	// the screen's reload has ended too
			Frames( 5 );
		}

		// A refusal from the server shows the error dialog; OK closes it and ends the request.
		static void DismissError()
		{
			// The pause of 30 frames comes before the tap on OK.
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemOk(Clone)/Root/scale/Button_Ok" ) != null ) );
			Frames( 30 );
			Tap( "Dialog_SystemOk(Clone)/Root/scale/Button_Ok" );
		}

		// The card picker (trade or request-fill mode): its guide closed, the focused card picked.
		static void PickCard()
		{
			Tap( "Dialog_SystemOk(Clone)/Root/scale/Button_Ok" );
			Frames( 30 );
			// Card02 is the name of the focused card in both picker modes.
			Tap( "UICardSelect(Clone)/Card02" );
		}

		// The drink list (present, trade send or trade request): its guide closed, the drink picked, one of it entered.
		static void PickDrink( string button, string templateId )
		{
			Tap( button );
			// The drink list's guide is the same system OK dialog, so DismissError closes it.
			DismissError();
			Frames( 30 );
			// The drink button is named by its template id.
			Tap( templateId );
			Assert.True( Until( () => GameObject.Find( "UIItemNum(Clone)/Button_Enter" ) != null ) );
			Tap( "UIItemNum(Clone)/Button_Enter" );
			// The list closing means the drink and its count are now in the attachment.
			Assert.True( Until( () => GameObject.Find( "UICocktailList(Clone)" ) == null ) );
		}

		[Fact]
		public void AnOfferIsReadThenAcceptedWithTheAskedCardAndTheCardsArriveAsPresents()
		{
			Assert.True( Veteran() );
			Account ash = Named( "Ash" ), vera = Named( "Vera" );
			// Card 204 is what Ash asks for. It is added on the server and then synced so the
			// client can pick and give it.
			Me.Cards.Add( new Account.Card { Index = Me.NextIndex++, TemplateId = 204, Level = 1, LevelMax = 30, Abilities = new int[3] } );
			bool synced = false;
			AccessMng.RequestSynchroAfterPresent( s => synced = s );
			Assert.True( Until( () => synced ) );
			ToAzito();
			// Each entry reads name:state, and the trailing star goes away once TradeNext has
			// shown that entry.
			TapAndWait( "Button_Trade", () => Text( "UI/Trade/Label_Trade" ) == "Ash:7*,Vera:7*" );
			TapAndWait( "Button_TradeNext", () => Text( "UI/Trade/Label_Trade" ) == "Ash:7,Vera:7*" );
			// The info reads what this player sends and asks, then what the other side sends and
			// asks. Ash sends 107 and asks 204.
			Assert.Equal( "send  ask  / other send 107 ask 204", Text( "UI/Trade/Label_TradeInfo" ) );
			Assert.Equal( 1, GameObject.Find( "UI/Trade/List_Send/Panel/Grid" ).transform.childCount );

			Tap( "Button_TradeGain" );
			PickCard();
			Assert.True( Until( () => Text( "UI/Trade/Label_Trade" ) == "Vera:7*" ) );
			// After the offer is accepted, the offerer's record holds state 2.
			Assert.Equal( 2, ash.TradeWith( Me.PlayerId ).State );
			Assert.Null( Me.Cards.Find( c => c.TemplateId == 204 ) );
			// Each present entry is a three-number array whose second number is a template id.
			// Card 107 arrives as Me's newest present, and card 204 as Ash's first.
			Assert.Equal( 107, Me.PresentExtras[Me.Presents[Me.Presents.Count - 1].Index].Entries[0][1] );
			Assert.Equal( 204, ash.PresentExtras[ash.Presents[0].Index].Entries[0][1] );

			TapAndWait( "Button_TradeNext", () => Text( "UI/Trade/Label_Trade" ) == "Vera:7" );
			TapAndWait( "Button_TradeRefuse", () => Text( "UI/Trade/Label_Trade" ) == "" );
			// A refused offer leaves state 3 on the offerer's record, and the list empties.
			Assert.Equal( 3, vera.TradeWith( Me.PlayerId ).State );
		}

		[Fact]
		public void ASentTradeIsResentCancelledThenAnsweredFromTheOtherPlayersDataAndEnded()
		{
			Assert.True( Veteran() );
			Account zed = Other( "Zed" ), rook = Named( "Rook" );
			ToAzito();
			Tap( "Button_Trade" );
			GameObject.Find( "UI/Input_Search" ).GetComponent<UIInput>().text = "Zed";
			// The search must find the fresh account by its exact name.
			TapAndWait( "Button_TradeSearch", () => Text( "UI/Label_Found" ) == "Zed" );
			Tap( "Button_TradeCard" );
			PickCard();	// the two-star card, first by rarity
			PickDrink( "Button_TradeItem", "11" );
			Assert.True( Until( () => Text( "UI/Trade/Label_TradeInfo" ) == "send 106,11x1 ask  / other send  ask " ) );
			// Card 203 is not trade-enabled, so the info line keeps an empty ask until 105 is
			// entered.
			GameObject.Find( "UI/Trade/Input_TradeAsk" ).GetComponent<UIInput>().text = "203";	// disable_trade: not asked
			Tap( "Button_TradeAsk" );
			GameObject.Find( "UI/Trade/Input_TradeAsk" ).GetComponent<UIInput>().text = "105";
			TapAndWait( "Button_TradeAsk", () => Text( "UI/Trade/Label_TradeInfo" ) == "send 106,11x1 ask 105 / other send  ask " );
			// Me's list shows Zed at 1, while Zed's own record holds 7.
			TapAndWait( "Button_TradeSend", () => Text( "UI/Trade/Label_Trade" ) == "Ash:7*,Vera:7*,Zed:1" );
			Assert.Equal( 7, zed.TradeWith( Me.PlayerId ).State );
			Assert.Null( Me.Cards.Find( c => c.TemplateId == 106 ) );
			// The sent card leaves both the server account and the client's card model.
			Assert.DoesNotContain( GameMng.Inst.PlayerInfo.Card.GetCardAry(), c => c.BaseCard.TemplateID == 106 );

			// IsNew is cleared so that the resend shows up as IsNew turning true again.
			zed.TradeWith( Me.PlayerId ).IsNew = false;
			int presents = Me.Presents.Count;
			TapAndWait( "Button_TradeResend", () => zed.TradeWith( Me.PlayerId ).IsNew );	// the same card and drink again, not taken twice
			// The resend takes nothing more from Me, so the present count is unchanged.
			Assert.Equal( presents, Me.Presents.Count );
			TapAndWait( "Button_TradeCancel", () => Text( "UI/Trade/Label_Trade" ) == "Ash:7*,Vera:7*" );
			// Cancelling deletes Zed's record.
			Assert.Null( zed.TradeWith( Me.PlayerId ) );
			// The card and the drink come back as one present of type 14, at the first new index.
			Assert.Equal( 14, Me.Presents[presents].Type );
			// Receiving that present returns card 106 to Me.
			TapAndWait( "Button_Receive", () => Me.Cards.Exists( c => c.TemplateId == 106 ) );

			GameObject.Find( "UI/Input_Search" ).GetComponent<UIInput>().text = "Rook";
			TapAndWait( "Button_TradeSearch", () => Text( "UI/Label_Found" ) == "Rook" );
			Tap( "Button_TradeCard" );
			PickCard();
			PickDrink( "Button_TradeItem", "11" );
			GameObject.Find( "UI/Trade/Input_TradeAsk" ).GetComponent<UIInput>().text = "204";
			Tap( "Button_TradeAsk" );
			PickDrink( "Button_TradeAskItem", "12" );
			Assert.True( Until( () => Text( "UI/Trade/Label_TradeInfo" ) == "send 106,11x1 ask 204,12x1 / other send  ask " ) );
			// Rook can meet both asks at once, so the entry settles at state 2. Because the list
			// is ordered by date and then by player, the test searches the split label instead of
			// a fixed position.
			TapAndWait( "Button_TradeSend", () => Array.IndexOf( Text( "UI/Trade/Label_Trade" ).Split( ',' ), "Rook:2*" ) >= 0 );	// Rook wants 106 (listed by date, then player)
			Assert.Empty( rook.Cards );
			// Rook gives one of its two drinks 12.
			Assert.Equal( 1, rook.Items.Find( i => i.TemplateId == 12 ).Count );	// of its two
			// A drink entry reads kind 2, template id, count: drink 11 x1 is the second entry of
			// Rook's present.
			Assert.Equal( new[] { 2, 11, 1 }, rook.PresentExtras[rook.Presents[0].Index].Entries[1] );
			Assert.Equal( new[] { 2, 12, 1 }, Me.PresentExtras[Me.Presents[Me.Presents.Count - 1].Index].Entries[1] );
			Assert.Equal( 2, Me.Items.Find( i => i.TemplateId == 11 ).Count );
			// TradeEnd removes the finished entry with Rook, leaving the two offers.
			TapAndWait( "Button_TradeEnd", () => Text( "UI/Trade/Label_Trade" ) == "Ash:7*,Vera:7*" );
		}

		[Fact]
		public void PickedAvatarBecomesTheIconAndBackReturnsToTheColosseum()
		{
			Assert.True( Veteran() );
			ToCharSelect();
			// The label is ICON_NAME_ followed by the icon id as eight lowercase hex digits, so
			// icon 0 shows all zeros and 0x0F000001 shows 0f000001.
			Assert.Equal( "ICON_NAME_00000000", Text( "CharacterSelect/Label_Name" ) );
			Tap( "CharPanel02" );
			// Tapping the panel sets the icon on the server, and the client's PlayerIcon follows.
			Assert.True( Until( () => Me.Icon == ICON_OPEN ) );
			Assert.Equal( "ICON_NAME_0f000001", Text( "CharacterSelect/Label_Name" ) );
			Assert.Null( GameObject.Find( "CharPanel02/Text_NEW" ) );
			Assert.Equal( ICON_OPEN, GameMng.Inst.PlayerInfo.PlayerIcon );
			Tap( "_ButtonReturn" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eColosseum ) );
			Assert.Equal( ICON_OPEN, Me.Icon );
		}

		[Fact]
		public void LockedAvatarIsASilhouetteAndHiddenOnesAreNotListed()
		{
			Assert.True( Veteran() );
			ToCharSelect();
			Assert.NotNull( GameObject.Find( "CharPanel05" ) );
			Assert.Null( GameObject.Find( "CharPanel04" ) );	// startup 99, not won
			Tap( "CharPanel03" );
			Assert.True( Until( () => !MCUIManager.SharedInstance.LockInput ) );
			// A locked avatar shows as many question marks as its name key has characters, over a
			// black sprite, and the icon stays 0.
			Assert.Equal( new string( '?', "ICON_NAME_0f000002".Length ), Text( "CharacterSelect/Label_Name" ) );
			Assert.Equal( Color.black, GameObject.Find( "CharacterSelect/Sprite_Chara" ).GetComponent<UITexture>().color );
			Assert.Equal( 0, GameMng.Inst.PlayerInfo.PlayerIcon );
			Tap( "_ButtonReturn" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eColosseum ) );
			Assert.Equal( 0, Me.Icon );
		}

		[Fact]
		public void WearingAnAvatarNotOwnedIsRefused()
		{
			Assert.True( NewPlayer() );
			bool? result = null;
			// The API is called directly with an icon the player does not own. The refusal opens
			// the error dialog, which is closed before the result is read.
			ZALDENEXNetManager.SharedInstance.NetAPI.Icon.RequestApiIconSet( ICON_LOCKED, s => result = s );
			DismissError();
			Assert.True( Until( () => result != null ) );
			Assert.False( result.Value );
			Assert.Equal( 0, Me.Icon );
		}

		/// <summary>
		/// Sets the input's text directly, without key events.
		/// </summary>
		static void Type( string input, string text ) { GameObject.Find( input ).GetComponent<UIInput>().text = text; }

		// Ash's request to a new player (server.json otherPlayerSocial) is accepted, the new friend cheered, then removed.
		[Fact]
		public void AccessShowsARequestToAcceptThenCheersTheNewFriend()
		{
			Assert.True( Veteran() );
			Account ash = Named( "Ash" );
			ToAzito();
			Assert.Equal( "Ash", Text( "UI/Label_Request" ) );
			Assert.Equal( "", Text( "UI/Label_Friend" ) );
			// Label_MyId shows Me's SearchId, the number other players use to find it.
			Assert.Equal( Me.SearchId.ToString(), Text( "UI/Label_MyId" ) );

			TapAndWait( "Button_Accept", () => Text( "UI/Label_Friend" ) == "Ash" );
			Assert.Equal( "", Text( "UI/Label_Request" ) );
			// Accepting turns Ash's record into a friendship, state 3.
			Assert.Equal( 3, ash.FriendOf( Me.PlayerId ).State );

			TapAndWait( "Button_Cheer", () => Text( "UI/Label_Point" ) == "1" );
			// Cheering adds one point to the cheered friend as well as to Me.
			Assert.Equal( 1, ash.CheerPoint );
			Tap( "Button_Cheer" );	// once a day a friend: nothing left to cheer
			Frames( 30 );
			Assert.Equal( 1, Me.CheerPoint );

			// Removing deletes Ash's record of Me.
			TapAndWait( "Button_Remove", () => Text( "UI/Label_Friend" ) == "" );
			Assert.Null( ash.FriendOf( Me.PlayerId ) );
		}

		// A request to Rook waits and is withdrawn; a search that finds nobody clears the last one; Vera accepts at once.
		[Fact]
		public void SearchAPlayerByNameAndSendARequestWithAMessage()
		{
			Assert.True( Veteran() );
			Account rook = Named( "Rook" );
			ToAzito();
			Type( "UI/Input_Search", "Roo" );
			// The search matches the start of a name, so "Roo" finds Rook.
			TapAndWait( "Button_Search", () => Text( "UI/Label_Found" ) == "Rook" );
			Type( "UI/Input_Message", "よろしく" );
			TapAndWait( "Button_Apply", () => Text( "UI/Label_Applied" ) == "Rook" );
			Assert.Equal( 2, rook.FriendOf( Me.PlayerId ).State );
			// The message is stored as Base64 of its UTF-8 bytes.
			Assert.Equal( "よろしく", System.Text.Encoding.UTF8.GetString( Convert.FromBase64String( rook.FriendOf( Me.PlayerId ).Message ) ) );
			Assert.Equal( 1, Me.FriendOf( rook.PlayerId ).State );

			Type( "UI/Input_Search", "Zzz" );
			TapAndWait( "Button_Search", () => Text( "UI/Label_Found" ) == "" );
			Tap( "Button_Apply" );	// nobody found: nothing sent
			Frames( 30 );
			Assert.Equal( 2, Me.Friends.Count );	// Ash's request and Rook

			TapAndWait( "Button_Withdraw", () => Text( "UI/Label_Applied" ) == "" );
			// Withdrawing deletes the request from Rook's record.
			Assert.Null( rook.FriendOf( Me.PlayerId ) );

			Type( "UI/Input_Search", "Vera" );
			TapAndWait( "Button_Search", () => Text( "UI/Label_Found" ) == "Vera" );
			// Vera accepts at once, so the apply moves her straight into the friend list.
			TapAndWait( "Button_Apply", () => Text( "UI/Label_Friend" ) == "Vera" );
			Assert.Equal( 3, Named( "Vera" ).FriendOf( Me.PlayerId ).State );
		}

		[Fact]
		public void CheerPointsBuyAGachaPresentThatIsReceivedWithTheRest()
		{
			Assert.True( Veteran() );
			// A gacha costs 10 points, so 12 leaves 2 and a second draw is refused.
			Me.CheerPoint = 12;
			ToAzito();
			int presents = Me.Presents.Count;
			TapAndWait( "Button_Gacha", () => Text( "UI/Label_Point" ) == "2" );
			Assert.Equal( presents + 1, Me.Presents.Count );
			Assert.Equal( ( presents + 1 ).ToString(), Text( "UI/Label_Present" ) );
			// The gacha prize arrives as a present of type 20.
			Assert.Equal( 20, Me.Presents[Me.Presents.Count - 1].Type );
			Tap( "Button_Gacha" );	// 2 points are not enough
			DismissError();
			Frames( 60 );
			Assert.Equal( 2, Me.CheerPoint );

			int gp = Me.Gp, medicine = Me.Items.Find( i => i.TemplateId == 1 ).Count;
			TapAndWait( "Button_Receive", () => Text( "UI/Label_Present" ) == "0" );
			Assert.Empty( Me.Presents );
			// The prize is either 500 GP or one item of template 1, and either one passes.
			Assert.True( Me.Gp == gp + 500 || Me.Items.Find( i => i.TemplateId == 1 ).Count == medicine + 1 );
			Assert.Equal( Me.Gp, GameMng.Inst.PlayerInfo.Value.GP );
		}

		[Fact]
		public void TheLoginPresentsGiveTheirRewardsWhenReceived()
		{
			Assert.True( NewPlayer() && AtHome() );
			bool done = false;
			TutorialMng.Inst.RequestPlayerIncrementTutorialEx( () => done = true );	// as the first hunt's result does: day 1 of both
			Assert.True( Until( () => done ) );
			Me.TutorialCount = 12;
			// done is true here, and the callback sets it to !ok. The wait therefore ends only
			// after a successful sync makes done false; a failed sync leaves it true and the wait
			// times out.
			AccessMng.RequestSynchroPlayerData( ok => done = !ok );
			Assert.True( Until( () => !done ) );
			Frames( 30 );
			ToAzito();
			// The sync leaves two login presents in the box.
			Assert.Equal( "2", Text( "UI/Label_Present" ) );
			int tickets = Me.NormalTicket, medicine = Me.Items.Find( i => i.TemplateId == 1 ).Count;
			TapAndWait( "Button_Open", () => Text( "UI/Label_PresentInfo" ).Length > 0 );	// the newest: the bonus's day 1, alone
			// Get receives only the opened present: one medicine, and no ticket yet.
			TapAndWait( "Button_Get", () => Text( "UI/Label_Present" ) == "1" );
			Assert.Equal( "", Text( "UI/Label_PresentInfo" ) );
			Assert.Equal( medicine + 1, Me.Items.Find( i => i.TemplateId == 1 ).Count );
			Assert.Equal( tickets, Me.NormalTicket );
			TapAndWait( "Button_Receive", () => Text( "UI/Label_Present" ) == "0" );
			Assert.Equal( tickets + 1, Me.NormalTicket );	// the campaign's day 1
			Assert.Equal( medicine + 1, Me.Items.Find( i => i.TemplateId == 1 ).Count );
			// The client's HuntTicket must match the server's NormalTicket after receiving.
			Assert.Equal( Me.NormalTicket, GameMng.Inst.PlayerInfo.Value.HuntTicket );
		}

		// Rook's welcome mail (server.json otherPlayerSocial) is read, answered and deleted; a new mail goes to a friend found by name.
		[Fact]
		public void UnreadMailIsReadAndAnswered()
		{
			Assert.True( Veteran() );
			Account rook = Named( "Rook" ), ash = Named( "Ash" );
			ToAzito();
			Assert.Equal( "1", Text( "UI/Label_Mail" ) );
			// Each entry reads sender:title.
			Assert.Equal( "Rook:Welcome", Text( "UI/Label_MailList" ) );
			TapAndWait( "Button_Reply", () => !MCUIManager.SharedInstance.LockInput );	// no text: nothing sent
			Assert.Empty( rook.Mails );
			Type( "UI/Input_Message", "Sure" );
			TapAndWait( "Button_Reply", () => Text( "UI/Label_Mail" ) == "0" );
			// Replying marks Rook's mail as read, and the reply carries the same title with Me as
			// sender.
			Assert.False( Me.Mails[0].IsNew );
			Assert.Single( rook.Mails );
			Assert.Equal( Me.PlayerId, rook.Mails[0].PlayerId );
			Assert.Equal( Me.Mails[0].Title, rook.Mails[0].Title );
			TapAndWait( "Button_MailDelete", () => Text( "UI/Label_MailList" ) == "" );
			Assert.Empty( Me.Mails );

			Type( "UI/Input_Search", "Ash" );
			TapAndWait( "Button_MailSearch", () => Text( "UI/Label_MailFound" ) == "Ash" );
			TapAndWait( "Button_MailNew", () => !MCUIManager.SharedInstance.LockInput );	// not a friend yet: nothing sent
			Assert.Empty( ash.Mails );
			TapAndWait( "Button_Accept", () => Text( "UI/Label_Friend" ) == "Ash" );
			TapAndWait( "Button_MailNew", () => Text( "UI/Label_MailSent" ) == "2" );
			// The message box still holds "Sure" from the reply, so that is the text of the new
			// mail, stored as Base64 of UTF-8.
			Assert.Equal( "Sure", System.Text.Encoding.UTF8.GetString( Convert.FromBase64String( ash.Mails[0].Text ) ) );
		}

		[Fact]
		public void PresentToAFriendTakesOnlyFreeTradableCards()
		{
			Assert.True( NewPlayer() );
			Account rival = Named( "Vera" );
			Befriend( rival );
			// This is the first card placed in deck 0, so it is not free to give.
			Account.Card inDeck = Me.Cards.Find( c => Me.DeckPosition( 0, c.Index ) >= 0 );
			Me.Cards.Add( new Account.Card { Index = Me.NextIndex++, TemplateId = 203, Level = 1, LevelMax = 30, Abilities = new int[3] } );	// disable_trade
			Me.Cards.Add( new Account.Card { Index = Me.NextIndex++, TemplateId = 201, Level = 1, LevelMax = 30, Abilities = new int[3] } );
			bool synced = false;
			AccessMng.RequestSynchroAfterPresent( s => synced = s );
			Assert.True( Until( () => synced ) );

			Assert.False( Send( rival, inDeck.Index ) );
			// The second-to-last card is the template 203 added above, which cannot be traded.
			Assert.False( Send( rival, Me.Cards[Me.Cards.Count - 2].Index ) );
			int free = Me.Cards[Me.Cards.Count - 1].Index;
			Assert.True( Send( rival, free ) );
			Assert.Null( Me.Cards.Find( c => c.Index == free ) );
			Assert.Null( GameMng.Inst.PlayerInfo.Card.GetCardByID( free ) );
			// The one card given arrives as Vera's first present.
			Assert.Equal( 201, rival.PresentExtras[rival.Presents[0].Index].Entries[0][1] );
		}

		// The card select (ePresent) puts the picked card into the attachments; Send gives them to the first friend with the message.
		[Fact]
		public void ACardPickedInTheCardSelectIsSentAsAPresent()
		{
			Assert.True( Veteran() );
			Account vera = Named( "Vera" );
			Befriend( vera );
			ToAzito();
			Tap( "Button_PresentCard" );
			DismissError();	// the guide
			Assert.True( Until( () => GameObject.Find( "UICardSelect(Clone)/Card02" ) != null ) );
			Frames( 30 );
			int picked = Me.Cards.Count;
			// Picking a card opens the attachment panel and closes the picker.
			TapAndWait( "UICardSelect(Clone)/Card02", () => GameObject.Find( "SendAttachment(Clone)" ) != null );
			Assert.Null( GameObject.Find( "UICardSelect(Clone)" ) );
			PickDrink( "Button_PresentItem", "11" );
			Type( "UI/Input_Message", "gift" );
			TapAndWait( "Button_PresentSend", () => vera.Presents.Count == 1 );
			Assert.True( Until( () => GameObject.Find( "SendAttachment(Clone)" ) == null ) );
			// Sending removes the picked card, one drink 11 and every client attachment entry.
			Assert.Equal( picked - 1, Me.Cards.Count );
			Assert.Equal( new[] { 2, 11, 1 }, vera.PresentExtras[vera.Presents[0].Index].Entries[1] );
			Assert.Equal( 2, Me.Items.Find( i => i.TemplateId == 11 ).Count );
			Assert.Empty( GameMng.Inst.TradeMng.SendAttachmentMng.GetInfoArray() );
		}

		/// <summary>
		/// Builds a one-card attachment from the client's card model and sends it with the message
		/// "gift". A refusal opens the error dialog, so if no result comes within 60 frames the
		/// dialog is closed, and then the result is awaited again.
		/// </summary>
		bool Send( Account to, int cardIndex )
		{
			bool? result = null;
			AttachmentEncoder encode = new AttachmentEncoder( new AttachmentInfo[] { new AttachmentInfo( GameMng.Inst.PlayerInfo.Card.GetCardByID( cardIndex ) ) } );
			GameMng.Inst.PlayerInfo.Present.RequesetSendPresent( to.PlayerId, "gift", encode, s => result = s );
			if( !Until( () => result != null, 60 ) ) DismissError();
			Assert.True( Until( () => result != null ) );
			return result.Value;
		}
	}
}
