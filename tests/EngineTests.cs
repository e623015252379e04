/*
 * Checks engine behaviour the scripts rely on: NetMng.BootInit keeps one manager across a level
 * load, and MCCoroutineChain runs pushed routines in order through their waits and stops without
 * its callback on Reset. Step and Nested build the routines; Nested yields a Step to exercise a
 * routine inside a routine.
 */
using System.Collections;
using MeldavelMC.Unity.Net;
using UnityEngine;
using Xunit;

namespace ZALDENEXTests
{
	// The engine rules the scripts rest on, through the scripts' own classes.
	public class EngineTests : TestBase
	{
		[Fact]
		public void NetMngBootInitAddsOneNetMngThatSurvivesALevelLoad()
		{
			Engine.RegisterLevel( "Next", () => new GameObject( "LevelRoot" ) );
			GameObject first = new GameObject( "Boot" );
			NetMng.BootInit( first );
			// A second BootInit on another object leaves Inst on the first, and only one NetMng
			// exists.
			NetMng.BootInit( new GameObject( "Other" ) );
			Assert.Same( first, NetMng.Inst.gameObject );
			Assert.Single( Object.FindObjectsOfType<NetMng>() );

			// After "Next" loads, Boot survives with its network manager component and Other is
			// gone.
			Application.LoadLevel( "Next" );
			Frames( 2 );
			Assert.NotNull( GameObject.Find( "Boot" ) );
			Assert.Null( GameObject.Find( "Other" ) );
			Assert.NotNull( GameObject.Find( "Boot" ).GetComponent<ZALDENEXNetManager>() );
		}

		[Fact]
		public void CoroutineChainRunsStepsInOrderThroughWaitsAndNestedRoutines()
		{
			MCCoroutineChain chain = new GameObject( "Chain" ).AddComponent<MCCoroutineChain>();
			string log = "";
			chain.Push( Step( "a", 0.5f, () => log += "a" ) );
			chain.Push( Nested( () => log += "b" ) );
			bool ended = false;
			chain.StartCoroutine( chain.Run( () => ended = true ) );

			Frames( 3 );
			// Three frames are too few for the half-second wait, so nothing has run yet.
			Assert.Equal( "", log );
			Assert.True( Engine.RunUntil( () => ended, 100 ) );
			Assert.Equal( "ab", log );
			// Time.time of at least 0.5 shows the first wait was honoured.
			Assert.True( Time.time >= 0.5f );
		}

		[Fact]
		public void ResetChainEndsTheRunWithoutItsCallback()
		{
			MCCoroutineChain chain = new GameObject( "Chain" ).AddComponent<MCCoroutineChain>();
			bool ended = false, second = false;
			chain.Push( Step( "a", 0.2f, null ) );
			chain.Push( Step( "b", 0f, () => second = true ) );
			chain.StartCoroutine( chain.Run( () => ended = true ) );
			Frames( 1 );
			// Reset comes one frame in, during the first step's 0.2 second wait; after it neither
			// the run's callback nor the second step runs.
			chain.Reset();
			Frames( 30 );
			Assert.False( ended );
			Assert.False( second );
		}

		static IEnumerator Step( string name, float wait, System.Action done )
		{
			yield return new WaitForSeconds( wait );
			if( done != null ) done();
		}

		static IEnumerator Nested( System.Action done )
		{
			yield return Step( "inner", 0.1f, null );
			done();
		}
	}
}
