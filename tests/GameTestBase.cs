using System;
using UnityEngine;
using ZALDENEX;
using ZALDENEXHost;
using ZALDENEXServer;

namespace ZALDENEXTests
{
	/// <summary>
	/// A test from the program's start: the server stand-in on loopback, the host's first scene and
	/// levels, frames stepped and taps given as a user would.
	/// </summary>
	public abstract class GameTestBase : TestBase
	{
		protected readonly GameServer Server;

		protected GameTestBase()
		{
			Server = GameServer.Start();
			Environment.SetEnvironmentVariable( "ZALDENEX_BOOT_URL", Server.Url );
			FirstScene.RegisterLevels();
			FirstScene.Build();
		}

		public override void Dispose()
		{
			Server.Stop();
			base.Dispose();
		}

		protected static bool Until( Func<bool> cond, int frames = 3000 )
		{
			return Engine.RunUntil( cond, frames );
		}

		// Taps the active object of that name or path once it takes taps (shown, enabled), then runs a frame.
		protected static void Tap( string name )
		{
			if( !Until( () => { GameObject go = GameObject.Find( name ); return go != null && UICamera.Tap( go ); }, 300 ) )
				throw new InvalidOperationException( "no tap: " + name );
			Engine.Step();
		}

		protected static SceneTitle Title { get { return GameMng.Inst.ThisScene<SceneTitle>(); } }

		static bool TitleStep( TitleSController.ETitleStep step )
		{
			return Title != null && Title.Step == SceneTitle.EStep.eTitle && Title.SubStep == (int)step;
		}

		// Boot has ended when the title shows its buttons; a known player first closes the news page.
		protected static bool Boot()
		{
			if( !Until( () => TitleStep( TitleSController.ETitleStep.eGameStart ) || ( TitleStep( TitleSController.ETitleStep.eWebView ) && GameObject.Find( "CloseButton" ) != null && GameObject.Find( "CloseButton" ).GetComponent<UIButton>().isEnabled ) ) ) return false;
			if( TitleStep( TitleSController.ETitleStep.eWebView ) ) Tap( "CloseButton" );
			return Until( () => TitleStep( TitleSController.ETitleStep.eGameStart ) );
		}

		protected Account Me { get { return Server.State.FindAccount( ZALDENEXApp.SharedInstance.LocalData.Login.AccountID ); } }

		protected static bool AtHome()
		{
			return Until( () => GameMng.Inst.ThisScene<SceneHome>() != null && UIFooter.SharedInstance != null && !UIFooter.TryMoveCheck()
				&& GameObject.Find( "UI_ShortCutR(Clone)" ) != null );
		}

		protected static bool Enabled( string name )
		{
			GameObject go = GameObject.Find( name );
			return go != null && go.GetComponent<UIButton>().isEnabled;
		}

		/// <summary>Taps each line of the open talk (a line types out: a tap shows it all, the next goes on; a question is answered
		/// yes, an action task acted) until the stage closes; gives its first line (null if none opens).</summary>
		protected static string ReadEvent()
		{
			if( !Until( () => EventStage.Inst != null && EventStage.Inst.isOpen && EventStage.Inst.Mes.Length > 0 ) ) return null;
			string said = EventStage.Inst.Mes;
			while( EventStage.Inst != null && EventStage.Inst.isOpen )
			{
				Tap( EventStage.Inst.DlgMes.Length > 0 ? "Button_Yes" : GameObject.Find( "Button_Action" ) != null ? "Button_Action" : EventStage.Inst.gameObject.name );
				Frames( 2 );
			}
			return said;
		}

		/// <summary>A new player whose tutorial the server has taken to the revision, back on Home as after a restart.</summary>
		protected bool AtRevision( TutorialDefine.ETutorialRivision rev )
		{
			if( !NewPlayer() || !AtHome() ) return false;
			Me.TutorialCount = (int)rev;
			SceneHome home = GameMng.Inst.ThisScene<SceneHome>();
			AppMng.Inst.SetNextScene( Define.EScene.eHome, isForce: true );
			return Until( () => GameMng.Inst.ThisScene<SceneHome>() != home && GameMng.Inst.PlayerInfo.TutorialCount == (int)rev ) && AtHome();
		}

		/// <summary>Boots, starts, registers a player under the name (the recommended one if null), and waits for the next scene.</summary>
		protected static bool NewPlayer( string name = null )
		{
			if( !Boot() ) return false;
			Tap( "Button_Start" );
			if( !Until( () => GameObject.Find( "Button_OK" ) != null ) ) return false;
			if( name != null ) GameObject.Find( "_InputName" ).GetComponent<UIInput>().text = name;
			Tap( "Button_OK" );
			return Until( () => ZALDENEXApp.SharedInstance.LocalData.Login.NowState == LoginData.State.CreatedPlayer
				&& AppMng.Inst.NowScene != Define.EScene.eTitle );
		}
	}
}
