/*
 * Checks the framework parts the boot uses against a local Loopback server: MCNetManager's
 * download queue, the PackDataVersionListDB record file and Localization's language download. The
 * Loopback handler sets each response's body, status and delay, and the tests assert on its Count
 * and MaxActive. The language file is built by LanguageFile in the form the loader reads.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using MeldavelMC.Unity;
using MeldavelMC.Unity.Net;
using UnityEngine;
using Xunit;
using ZALDENEX;

namespace ZALDENEXTests
{
	// The maker's framework as the boot uses it: the download queue, the record files and the language data.
	public class FrameworkTests : TestBase
	{
		[Fact]
		public void DownloadQueueKeepsToItsConnectionCountAndDropsAStoppedTag()
		{
			// Each response echoes the request path after a delay of 100, so requests would
			// overlap if the queue let them.
			using( Loopback listener = new Loopback( ( string path, byte[] body, ref int status, ref int delay ) => { delay = 100; return Encoding.UTF8.GetBytes( path ); } ) )
			{
				MCNetManager net = MCNetManager.SharedInstance;
				// Allows one connection at a time, which MaxActive of 1 then confirms.
				net.MAX_CONNET_COUNT = 1;
				List<string> done = new List<string>();
				foreach( string name in new[] { "a", "b", "c" } )
					net.StartConnectGet( "keep", 0, listener.Url + name, "RESOURCE", con => done.Add( Encoding.UTF8.GetString( con.WWW.bytes ) ) );
				net.StartConnectGet( "drop", 0, listener.Url + "d", "RESOURCE", con => done.Add( "d" ) );
				// The "drop" request is stopped before it is served: its callback never runs and
				// the listener sees three requests.
				net.StopForTag( "drop" );

				Assert.True( Engine.RunUntil( () => done.Count == 3, 600 ) );
				// Thirty more frames give a stopped request room to finish before its absence is
				// checked.
				Frames( 30 );
				// Callbacks arrive in queue order.
				Assert.Equal( new[] { "/a", "/b", "/c" }, done );
				Assert.Equal( 1, listener.MaxActive );
				Assert.Equal( 3, listener.Count );
			}
		}

		[Fact]
		public void PackVersionListDatabaseIsWrittenAndReadBack()
		{
			string file = Path.Combine( DataDir, "099", "0v_v0.dat" );
			Directory.CreateDirectory( Path.GetDirectoryName( file ) );
			// Each step uses a new instance over the same file, so every check reads what was last
			// written.
			PackDataVersionListDB db = new PackDataVersionListDB( file );
			db.Add( "CardPackLocalStorage", new byte[] { 1, 2, 3 } );
			db.Add( "MapPackLocalStorage", new byte[] { 9 } );
			db.WriteTo();

			PackDataVersionListDB read = new PackDataVersionListDB( file );
			read.ReadFrom();
			Assert.Equal( new byte[] { 1, 2, 3 }, read.Get( "CardPackLocalStorage" ) );
			// The removal must survive the write: the next instance finds only the card entry.
			read.Remove( "MapPackLocalStorage" );
			read.WriteTo();

			PackDataVersionListDB again = new PackDataVersionListDB( file );
			again.ReadFrom();
			Assert.True( again.Exists( "CardPackLocalStorage" ) );
			Assert.False( again.Exists( "MapPackLocalStorage" ) );
		}

		// The language file as the file host serves it: the dictionary text, zlib, then each byte XOR 0xA5.
		static byte[] LanguageFile( string text )
		{
			byte[] data = Ionic.Zlib.ZlibStream.CompressBuffer( Encoding.UTF8.GetBytes( text ) );
			for( int i = 0; i < data.Length; i++ ) data[ i ] ^= 0xA5;
			return data;
		}

		[Fact]
		public void LanguageFileIsLoadedOnceAndMissingKeysShowThemselves()
		{
			using( Loopback listener = new Loopback( ( string path, byte[] body, ref int status, ref int delay ) => LanguageFile( "COMMON_OK = はい\nTITLE = ゾンビ\n" ) ) )
			{
				Localization loc = new GameObject( "Localization" ).AddComponent<Localization>();
				loc.StartingLanguage = NCLanguage.Japanese;
				Directory.CreateDirectory( ClientDefine.LocalizeDirectoryPath );
				loc.Init( ClientDefine.LocalizeDirectoryPath );
				bool? error = null;
				// The callback gets an error flag, so false means the file loaded.
				loc.BootLoad( listener.Url, e => error = e );
				Assert.True( Engine.RunUntil( () => error.HasValue, 300 ) );
				Assert.False( error.Value );
				Assert.Equal( "はい", Localization.Localize( "COMMON_OK" ) );
				// A key missing from the file comes back as itself.
				Assert.Equal( "NO_SUCH_KEY", Localization.Localize( "NO_SUCH_KEY" ) );

				error = null;
				// The second BootLoad completes without fetching again: the listener still saw one
				// request.
				loc.BootLoad( listener.Url, e => error = e );
				Assert.True( Engine.RunUntil( () => error.HasValue, 300 ) );
				Assert.Equal( 1, listener.Count );
			}
		}
	}
}
