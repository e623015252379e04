/*
 * Checks the tutorial manager's step requests directly, without playing the scenes. A new player
 * starts at the opening, and each request moves TutorialCount and the manager's revision, done
 * event and Home buttons forward. A revision that has already been reached, or any step after the
 * end, leaves the count unchanged. Wait turns the callback-style requests into the tests' frame
 * polling.
 */
using Xunit;
using ZALDENEX;
using ZALDENEXServer;

namespace ZALDENEXTests
{
	// The first-run tutorial's steps (PLAYER_INCREMENT_TUTORIAL) as the scenes ask for them.
	public class TutorialTests : GameTestBase
	{
		/// <summary>
		/// This passes the request a callback that sets a flag, then polls frames until the flag is
		/// set. If the request never calls back, Until returns false and the assertion fails.
		/// </summary>
		static void Wait( System.Action<System.Action> request )
		{
			bool done = false;
			request( () => done = true );
			Assert.True( Until( () => done ) );
		}

		[Fact]
		public void ANewPlayerStartsAtTheOpeningAndAStepIsKeptOnTheServer()
		{
			Assert.True( NewPlayer() );
			TutorialMng tutorial = TutorialMng.Inst;
			Assert.True( tutorial.IsExec() );
			Assert.True( tutorial.IsRevision( TutorialDefine.ETutorialRivision.eOpening ) );

			// The opening's step also takes the login campaign and bonus.
			Wait( done => tutorial.RequestPlayerIncrementTutorialEx( done ) );
			// From the opening, one step gives a count of 1, which the manager reads as
			// eHunt1Complete.
			Assert.Equal( 1, Me.TutorialCount );
			Assert.True( tutorial.IsRevision( TutorialDefine.ETutorialRivision.eHunt1Complete ) );
			Assert.Equal( (int)TutorialDefine.ETutorialEvent.Hunt2Prologue, tutorial.GetDone() );
			// The buttons are recomputed from the new revision, so GetEnableBtn can be read
			// without entering the Home scene.
			tutorial.Home.UpdateTutorialBtn();
			Assert.True( tutorial.Home.GetEnableBtn( (int)TutorialDefine.EBtn.eHunt ) );
			Assert.False( tutorial.Home.GetEnableBtn( (int)TutorialDefine.EBtn.eColosseum ) );

			// A revision already reached is not asked for again (the hunt start gives its border).
			Wait( done => tutorial.RequestPlayerIncrementTutorial( TutorialDefine.ETutorialRivision.eHunt1Complete, done ) );
			// Asking for a revision the player is already at sends no further increment.
			Assert.Equal( 1, Me.TutorialCount );
		}

		[Fact]
		public void TheLastStepEndsTheTutorialAndLaterStepsSendNothing()
		{
			Assert.True( NewPlayer() );
			// The count is set to the step before the last, so that one request finishes the
			// tutorial.
			Me.TutorialCount = (int)TutorialDefine.ETutorialRivision.eBoostComplete;
			Wait( done => TutorialMng.Inst.RequestPlayerIncrementTutorial( done ) );
			Assert.True( TutorialMng.Inst.IsEnd );
			Assert.True( GameMng.Inst.PlayerInfo.IsTutorialEnd );
			// Once the tutorial has ended, an earlier event such as eBeforeMerge also reports as
			// finished.
			Assert.True( TutorialMng.Inst.IsFinished( TutorialDefine.ETutorialEvent.eBeforeMerge ) );

			Wait( done => TutorialMng.Inst.RequestPlayerIncrementTutorial( done ) );
			// The count stays at eEndTutorial after the extra request.
			Assert.Equal( (int)TutorialDefine.ETutorialRivision.eEndTutorial, Me.TutorialCount );
		}
	}
}
