/*
 * Exercises boot, the title screen and new-player creation against the test game server, starting
 * from the host's first scene. Restart rebuilds the first scene on the same data folder to act as
 * a second launch, and CachedFiles counts what boot downloaded. Tests that restart the server set
 * ZALDENEX_BOOT_URL to the new server's address before booting, and stop that server in a finally
 * block.
 */
using System.IO;
using MeldavelMC.Unity;
using UnityEngine;
using Xunit;
using ZALDENEX;
using ZALDENEX.Net;
using ZALDENEXHost;
using ZALDENEXServer;

namespace ZALDENEXTests
{
	// Boot, title and a new player, from the host's first scene.
	public class TitleTests : GameTestBase
	{
		static int CachedFiles()
		{
			// Counts files in every subfolder, and gives 0 when the cache folder does not exist
			// yet.
			return Directory.Exists( MCSystem.CachesDirectoryPath ) ? Directory.GetFiles( MCSystem.CachesDirectoryPath, "*", SearchOption.AllDirectories ).Length : 0;
		}

		// The same device starting again: a new first scene on the same data folder.
		static void Restart()
		{
			// The engine is reset first, and then the levels are registered before the first scene
			// is built.
			Engine.Reset();
			FirstScene.RegisterLevels();
			FirstScene.Build();
		}

		[Fact]
		public void BootDownloadsOnceAndASecondStartUsesTheCaches()
		{
			// The chick on the progress bar jumps when tapped, and lands again.
			Assert.True( Until( () => GameObject.Find( "Tick_Walk_Anime" ) != null ) );
			Transform chick = GameObject.Find( "Tick_Walk_Anime" ).transform;
			float y = chick.localPosition.y;
			Tap( "Tick_Walk_Anime" );
			// The chick must rise more than 39 units within 100 frames and then land back at
			// exactly its starting height.
			Assert.True( Until( () => chick.localPosition.y > y + 39f, 100 ) );
			Assert.True( Until( () => chick.localPosition.y == y, 100 ) );

			Assert.True( Boot() );
			int files = CachedFiles();
			Assert.True( files > 10 );
			string[] kept = { Path.Combine( ClientDefine.ParameterDirectoryPath, "Tm_card.dat" ), HomeIconFile.LocalFilePath, EffectConfigFile.LocalFilePath };
			// The write times of the three files are kept, so a second boot that reuses them
			// leaves the times unchanged.
			System.DateTime[] written = System.Array.ConvertAll( kept, File.GetLastWriteTimeUtc );

			Restart();
			Assert.True( Boot() );
			// An equal file count and equal write times show that the second boot downloaded
			// nothing.
			Assert.Equal( files, CachedFiles() );
			Assert.Equal( written, System.Array.ConvertAll( kept, File.GetLastWriteTimeUtc ) );
		}

		[Fact]
		public void NewPlayerIsCreatedLoggedInAndKeptInTheKeyChain()
		{
			Assert.True( NewPlayer( "ゾンビ太郎" ) );
			string accountId = ZALDENEXApp.SharedInstance.LocalData.Login.AccountID;
			Account account = Server.State.FindAccount( accountId );
			Assert.Equal( "ゾンビ太郎", account.Name );
			Assert.Equal( accountId, KeyChainBinding.GetItem( ClientDefine.KeyAccountID ) );
			// The key chain stores the login state as the number of CreatedPlayer, written as
			// text.
			Assert.Equal( ( (int)LoginData.State.CreatedPlayer ).ToString(), KeyChainBinding.GetItem( ClientDefine.KeyAccountState ) );
			Assert.Equal( accountId, ZALDENEXApp.SharedInstance.LocalData.PCRecord.LoadRecord() );
			Assert.Equal( "ゾンビ太郎", GameMng.Inst.PlayerInfo.Name );
		}

		[Fact]
		public void KnownAccountLogsInAndTheFetchChainFillsThePlayer()
		{
			Assert.True( NewPlayer( "Known" ) );
			// The server starts again too, from the state it saved.
			Server.Stop();
			// The new server starts from the state saved by the stopped one. The boot address is
			// set before Restart so the rebuilt scene boots against it.
			GameServer again = GameServer.Start();
			System.Environment.SetEnvironmentVariable( "ZALDENEX_BOOT_URL", again.Url );
			Restart();
			try
			{
				Assert.True( Boot() );
				Assert.Equal( "Known", GameMng.Inst.PlayerInfo.Name );
				Assert.True( GameMng.Inst.PlayerInfo.Card.Num > 0 );
				// The coin value must match the reloaded server's copy of the account.
				Assert.Equal( again.State.FindAccount( ZALDENEXApp.SharedInstance.LocalData.Login.AccountID ).Coin, GameMng.Inst.PlayerInfo.Value.Coin );
			}
			finally { again.Stop(); }
		}

		[Fact]
		public void EmptyTakenOrNgWordNamesAreRefused()
		{
			Account other = Server.State.AddAccount( "other" );
			other.Name = "Taken";
			Server.State.AddPlayer( other );
			// The player count is the baseline: no refused name may add a player.
			int players = Server.State.Players.Count;

			Assert.True( Boot() );
			Tap( "Button_Start" );
			Assert.True( Until( () => GameObject.Find( "Button_OK" ) != null ) );
			UIInput name = GameObject.Find( "_InputName" ).GetComponent<UIInput>();
			name.text = "";
			Tap( "Button_OK" );
			// One engine step is enough to show that an empty name sends nothing and leaves the
			// name entry open.
			Engine.Step();
			Assert.Equal( players, Server.State.Players.Count );
			Assert.NotNull( GameObject.Find( "Button_OK" ) );

			name.text = "Taken";
			Tap( "Button_OK" );
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemOk(Clone)" ) != null ) );
			Assert.Equal( players, Server.State.Players.Count );
			// A taken name opens the error dialog and leaves the login state at New.
			Assert.Equal( LoginData.State.New, ZALDENEXApp.SharedInstance.LocalData.Login.NowState );

			Tap( "Button_Ok" );
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemOk(Clone)" ) == null ) );
			name.text = "TheAdmin";	// holds a word of Tm_ngword_text, in another case
			Tap( "Button_OK" );
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemOk(Clone)" ) != null ) );
			Assert.Equal( "SYSTEMPOP_TITLE_TEAM_02", GameObject.Find( "Dialog_SystemOk(Clone)/Root/scale/Label" ).GetComponent<UILabel>().text );
			Tap( "Button_Ok" );
			// After the NG-word dialog, the name field is cleared.
			Assert.True( Until( () => name.text == "" ) );
			Assert.Equal( players, Server.State.Players.Count );
		}

		[Fact]
		public void AnInviteCodeMustBeAnotherPlayersSearchId()
		{
			Account ash = Server.State.FindAccount( "other-Ash" );
			Assert.True( Boot() );
			Tap( "Button_Start" );
			Assert.True( Until( () => GameObject.Find( "Button_OK" ) != null ) );
			UIInput invite = GameObject.Find( "_InputInvite" ).GetComponent<UIInput>();
			// "0" is no player's search id, so it is refused and the field is cleared.
			invite.text = "0";
			Tap( "Button_OK" );
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemOk(Clone)" ) != null ) );
			Tap( "Button_Ok" );
			Assert.True( Until( () => GameObject.Find( "Button_OK" ) != null && invite.text == "" ) );

			invite.text = ash.SearchId.ToString();
			Tap( "Button_OK" );
			Assert.True( Until( () => Me != null && Me.IsCreated ) );
			// A valid code records the inviter's PlayerId on the new account.
			Assert.Equal( ash.PlayerId, Me.InvitedBy );
		}

		[Fact]
		public void BootRetriesWhileTheServerIsDownAndEndsOnceItAnswers()
		{
			Server.Stop();
			// With the server down, the app is not ready after 300 frames and no start button
			// appears.
			Assert.False( Until( () => ZALDENEXApp.IsReady, 300 ) );
			Assert.Null( GameObject.Find( "Button_Start" ) );

			GameServer again = GameServer.Start();
			System.Environment.SetEnvironmentVariable( "ZALDENEX_BOOT_URL", again.Url );
			try { Assert.True( Boot() ); }
			finally { again.Stop(); }
		}

		[Fact]
		public void CacheClearAsksThenClearsAndReboots()
		{
			Assert.True( Boot() );
			string param = Path.Combine( ClientDefine.ParameterDirectoryPath, "Tm_card.dat" );
			System.DateTime written = File.GetLastWriteTimeUtc( param );
			ZALDENEXApp before = ZALDENEXApp.SharedInstance;

			Tap( "Button_CacheClear" );
			// Answering No keeps the same app instance.
			Tap( "Button_No" );
			Frames( 60 );
			Assert.Same( before, ZALDENEXApp.SharedInstance );

			Tap( "Button_CacheClear" );
			Tap( "Button_Yes" );
			Assert.True( Until( () => ZALDENEXApp.SharedInstance != before ) );
			Assert.True( Boot() );
			// After Yes, the app is rebuilt and the parameter file is downloaded again, so its
			// write time is newer.
			Assert.True( File.GetLastWriteTimeUtc( param ) > written );
		}
	}
}
