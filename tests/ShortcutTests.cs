using System;
using UnityEngine;
using Xunit;
using ZALDENEX;
using ZALDENEXServer;

namespace ZALDENEXTests
{
	// Home's lower-right shortcuts: mail and present lead to the Access level (Azito), where the box is.
	public class ShortcutTests : GameTestBase
	{
		static string Text( string path ) { return GameObject.Find( path ).GetComponent<UILabel>().text; }

		// Past the tutorial with a present of 300 GP waiting; the shortcut shows once Home has resynced.
		bool VeteranWithAPresent()
		{
			if( !NewPlayer() ) return false;
			Me.TutorialCount = 12;
			Account.Present p = new Account.Present { Index = Me.NextIndex++, Type = 16, RegisterDate = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), Values = new int[4] };
			Me.Presents.Add( p );
			Me.PresentExtras[p.Index] = new Account.PresentExtra();
			Me.PresentExtras[p.Index].Entries.Add( new int[] { 3, 0, 300 } );	// money
			bool done = false;
			AccessMng.RequestSynchroPlayerData( ok => done = ok );
			return Until( () => done && GameObject.Find( "UI_ShortCutR(Clone)" ) != null && !UIShortCutR.TryMoveCheck() && !UIFooter.TryMoveCheck() );
		}

		[Fact]
		public void PresentShortcutOpensTheBoxWhereReceiveAllCollects()
		{
			Assert.True( VeteranWithAPresent() );
			Assert.True( Until( () => GameObject.Find( "Button_Present" ).GetComponentInChildren<UILabel>().text == "1" ) );
			Tap( "Button_Present" );
			Assert.True( Until( () => GameMng.Inst.ThisScene<SceneAzito>() != null && GameObject.Find( "UI/Label_Present" ) != null && Text( "UI/Label_Present" ) == "1" ) );
			int gp = Me.Gp;
			Tap( "Button_Receive" );
			Assert.True( Until( () => Text( "UI/Label_Present" ) == "0" ) );
			Assert.Empty( Me.Presents );
			Assert.Equal( gp + 300, Me.Gp );
			Assert.Equal( Me.Gp, GameMng.Inst.PlayerInfo.Value.GP );
		}

		[Fact]
		public void MailShortcutAlsoLeadsToAccess()
		{
			Assert.True( VeteranWithAPresent() );
			// The async reply counts Rook's unread greeting.
			Assert.True( Until( () => GameObject.Find( "Button_Mail" ).GetComponentInChildren<UILabel>().text == "1" ) );
			Tap( "Button_Mail" );
			Assert.True( Until( () => GameMng.Inst.ThisScene<SceneAzito>() != null ) );
		}
	}
}
