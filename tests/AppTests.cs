/*
 * Covers the app around its jobs, each test driving the engine through the base class's Boot,
 * NewPlayer, Tap and Until helpers against the in-process server. The first test taps Help, finds
 * the WebViewWindow and checks its URL against the server's web view index, then checks that
 * closing it returns the title to game start. The other tests change settings, server account
 * values or save files, then call Restart or send a pause or quit, and check what carried over:
 * the config file, the save files written on pause and quit, and the Android notification calls
 * the engine records.
 */
using System.IO;
using UnityEngine;
using Xunit;
using ZALDENEX;
using ZALDENEXHost;
using ZALDENEXServer;

namespace ZALDENEXTests
{
	// The parts around the jobs: web views, settings, what the app does when paused or quit.
	public class AppTests : GameTestBase
	{
		/// <summary>
		/// The Java class name that recorded notification calls carry in their first element.
		/// </summary>
		const string NOTIFICATION = "jp.co.meldavel.localnotificationplugin.LocalNotificationPlugin";

		/// <summary>
		/// Rebuilds the engine and the first scene, so the next Boot starts the app again; the
		/// tests rely on server state and files on disk surviving it.
		/// </summary>
		static void Restart()
		{
			Engine.Reset();
			FirstScene.RegisterLevels();
			FirstScene.Build();
		}

		/// <summary>
		/// Each recorded call is an array of class name, method name and argument array; FindLast
		/// gives the latest match, or null if there is none.
		/// </summary>
		static object[] LastNotificationCall()
		{
			return AndroidJavaObject.Calls.FindLast( c => (string)c[0] == NOTIFICATION );
		}

		[Fact]
		public void TitleHelpOpensTheIndexPageOfTheWebViewHostAndClosesBackToTheTitle()
		{
			Assert.True( Boot() );
			Tap( "Button_Help" );
			Assert.True( Until( () => Object.FindObjectOfType<WebViewWindow>() != null ) );
			WebViewWindow page = Object.FindObjectOfType<WebViewWindow>();
			Assert.True( page.IsOpen );
			Assert.StartsWith( Server.BaseUrl + "webview/index?account_id=", page.URL );
			Assert.Equal( (int)TitleSController.ETitleStep.eWebView, Title.SubStep );

			Tap( "CloseButton" );
			Assert.True( Until( () => GameObject.Find( "UIWebView(Clone)" ) == null ) );
			Assert.False( page.IsOpen );
			Assert.Equal( (int)TitleSController.ETitleStep.eGameStart, Title.SubStep );
		}

		[Fact]
		public void SettingsAreKeptInTheConfigFileAndTheVolumesAppliedAtTheNextStart()
		{
			Assert.True( Boot() );
			ConfigData config = ZALDENEXApp.SharedInstance.LocalData.Config;
			config.BGMVol = 0.25f;
			config.SEVol = 0.5f;
			config.MsgSpd = 80;
			config.Position = GameDefine.EConfigPos.eLeft;
			ZALDENEXApp.SharedInstance.LocalData.WriteToConfigFile();

			Restart();
			Assert.True( Boot() );
			config = ZALDENEXApp.SharedInstance.LocalData.Config;
			Assert.Equal( 0.5f, config.SEVol );
			Assert.Equal( 80, config.MsgSpd );
			Assert.Equal( GameDefine.EConfigPos.eLeft, config.Position );
			// Read from the BGM's AudioSource rather than the config, so this proves the stored
			// volume was applied at start.
			Assert.Equal( 0.25f, SoundMng.Inst.BGM.GetComponent<AudioSource>().volume );
		}

		[Fact]
		public void PauseSavesTheLocalDataAndSchedulesTheFullActionPointsNotificationWhichResumeCancels()
		{
			Assert.True( NewPlayer() );
			Account me = Server.State.FindAccount( ZALDENEXApp.SharedInstance.LocalData.Login.AccountID );
			me.Hp = me.MaxHp - 5;	// 5 points short: full in 5 * 180 seconds
			// Recovery counts from now, so full is due about 900 seconds from now.
			me.HpDate = (ulong)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			// Restarting makes the next boot log in again and read the changed account.
			Restart();
			Assert.True( Boot() );
			string quest = Path.Combine( ClientDefine.SaveDataDirectoryPath, "0004.dat" );
			string achievement = Path.Combine( ClientDefine.SaveDataDirectoryPath, "0006.dat" );
			// Deleting both files first means the existence check below can only pass if the pause
			// wrote them.
			File.Delete( quest );
			File.Delete( achievement );

			Engine.SendApplicationPause( true );
			Assert.True( File.Exists( quest ) && File.Exists( achievement ) );
			object[] call = LastNotificationCall();
			Assert.Equal( "ScheduleNotification", call[1] );
			object[] args = (object[])call[2];
			Assert.Equal( 1, args[0] );
			long due = (long)args[4] - System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			// With 5 * 180 = 900 seconds expected, anything from 870 to 905 passes; the 30 seconds
			// of slack absorb the time spent booting after HpDate was set.
			Assert.InRange( due, 5 * 180 - 30, 5 * 180 + 5 );

			Engine.SendApplicationPause( false );
			Assert.Equal( "CancelNotification", LastNotificationCall()[1] );
		}

		[Fact]
		public void QuitBeforeTheAppIsReadySavesNothing()
		{
			// Refresh is called before each check because FileInfo caches whether the file exists.
			FileInfo achievement = new FileInfo( Path.Combine( ClientDefine.SaveDataDirectoryPath, "0006.dat" ) );
			// No player has been made or booted yet, so this quit comes before the app is ready.
			Engine.Quit();
			achievement.Refresh();
			Assert.False( achievement.Exists );
			Assert.True( NewPlayer() );
			Engine.Quit();
			achievement.Refresh();
			Assert.True( achievement.Exists );
		}
	}
}
