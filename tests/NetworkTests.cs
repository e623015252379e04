/*
 * Boots the app, starts a Loopback listener whose handler answers each request by path, and points
 * the app's boot URL at it. BootLoad then reads the packed version table that the handler serves
 * for "/boot", which sends later API requests back to the same listener. Each test sends
 * NetCommand requests and checks the NetResponse, the server time or the URLs that VersionManager
 * derives.
 */
using System.Text;
using MsgPack;
using Xunit;
using ZALDENEX;
using ZALDENEX.Net;

namespace ZALDENEXTests
{
	// The client's network layer against a listener of the test's own, after a boot on the server stand-in.
	public class NetworkTests : GameTestBase
	{
		static byte[] Raw( string s ) { return Encoding.UTF8.GetBytes( s ); }

		// A version table row of this app version whose hosts are the listener.
		static byte[] VersionTable( string url, int review )
		{
			// All 28 fields start at 1; only those the client reads for hosts, review and versions
			// are set.
			object[] row = new object[ 28 ];
			for( int i = 0; i < row.Length; i++ ) row[ i ] = 1;
			row[ 0 ] = 10000; row[ 1 ] = Raw( url + "api-host" ); row[ 2 ] = Raw( url + "cdn" ); row[ 3 ] = Raw( "" );
			row[ 4 ] = Raw( "" ); row[ 5 ] = Raw( "market://store" ); row[ 6 ] = Raw( "" ); row[ 7 ] = Raw( "" );
			// row[11] = 7 is the value that the abundle_card URL asserted in
			// VersionTableGivesTheServerAndTheUrls ends in.
			row[ 8 ] = review; row[ 11 ] = 7; row[ 26 ] = 10000;
			return new BoxingPacker().Pack( new object[] { row } );
		}

		// Points the running app at the listener, as a boot would.
		static void UseListener( Loopback listener )
		{
			// The boot load must report no error and ResolveAccessServer must succeed; otherwise
			// requests would not reach the listener.
			System.Environment.SetEnvironmentVariable( "ZALDENEX_BOOT_URL", listener.Url + "boot" );
			bool? error = null;
			ZALDENEXApp.SharedInstance.VersionManager.BootLoad( e => error = e );
			Assert.True( Until( () => error.HasValue ) );
			Assert.False( error.Value );
			Assert.True( ZALDENEXApp.SharedInstance.VersionManager.ResolveAccessServer() );
		}

		static NetResponse Send( NetCommand command )
		{
			NetResponse res = null;
			command.ToRequest().ConnectToServer( r => res = r );
			// The wait's result is not asserted, so on a timeout this returns null and the
			// caller's first use of it fails.
			Until( () => res != null );
			return res;
		}

		[Fact]
		public void ReplyWithTwoObjectsIsParsedIntoTheResponse()
		{
			Assert.True( Boot() );
			string posted = null;
			// status and delay are passed by ref so the handler can change the HTTP status or hold
			// back the reply.
			using( Loopback listener = new Loopback( ( string path, byte[] body, ref int status, ref int delay ) => {
				if( path == "/boot" ) return VersionTable( ListenerUrl, 0 );
				posted = path + "?" + Encoding.UTF8.GetString( body );
				object[] friends = { (int)ServerClassCode.RocFriendList, 0, new object[ 0 ], 30, 2 };
				object[] value = { (int)ServerClassCode.RocValueInfo, 3, 0UL, 0, 250, 100 };
				// The reply array carries 0 first, then the server time that ServerTime is checked
				// against, and last the two objects. Each object is led by its ServerClassCode,
				// which is how res.Find picks it out.
				return new BoxingPacker().Pack( new object[] { 0, 1700000000UL, 5, new object[] { friends, value } } );
			} ) )
			{
				// The handler reads ListenerUrl only when a request arrives, so setting it after
				// construction, before UseListener, is in time.
				ListenerUrl = listener.Url;
				UseListener( listener );
				NetResponse res = Send( NetCommand.REQ_API_FRIEND_GET_LIST );
				Assert.False( res.IsError );
				Assert.Equal( 2, res.ResultObjects.Count );
				Assert.Equal( 30, ( (RocFriendList)res.Find( ServerClassCode.RocFriendList ) ).FriendCheerPoint );
				Assert.Equal( 250, ( (RocValueInfo)res.Find( ServerClassCode.RocValueInfo ) ).NowValue );
				Assert.Equal( 1700000000UL, ZALDENEXNetManager.SharedInstance.ServerTime );
				Assert.StartsWith( "/api-host/api/friend_get_list?", posted );
				Assert.Contains( "account_id=", posted );
			}
		}

		/// <summary>
		/// Static so that the handler lambdas can read it; each test sets it again.
		/// </summary>
		static string ListenerUrl;

		[Fact]
		public void ErrorStatusAndSilenceTakeTheErrorPath()
		{
			Assert.True( Boot() );
			using( Loopback listener = new Loopback( ( string path, byte[] body, ref int status, ref int delay ) => {
				if( path == "/boot" ) return VersionTable( ListenerUrl, 0 );
				// Status 500 on friend_get_list, and a 30000 delay on every other API path; both
				// are expected to end as NETWORK_ERROR, and the 500 not as a server error.
				if( path.EndsWith( "friend_get_list" ) ) status = 500;
				else delay = 30000;
				return new byte[ 0 ];
			} ) )
			{
				ListenerUrl = listener.Url;
				UseListener( listener );
				NetResponse res = Send( NetCommand.REQ_API_FRIEND_GET_LIST );
				Assert.Equal( ServerResultCode.NETWORK_ERROR, res.ResultCode );
				Assert.False( res.IsServerError );

				res = Send( NetCommand.REQ_API_MESSAGE_GET_LIST );
				Assert.Equal( ServerResultCode.NETWORK_ERROR, res.ResultCode );
			}
		}

		[Fact]
		public void VersionTableGivesTheServerAndTheUrls()
		{
			Assert.True( Boot() );
			// Passes 1 as the table's review field, which makes BootAccessServer Review below.
			using( Loopback listener = new Loopback( ( string path, byte[] body, ref int status, ref int delay ) => VersionTable( ListenerUrl, 1 ) ) )
			{
				ListenerUrl = listener.Url;
				UseListener( listener );
				VersionManager vm = ZALDENEXApp.SharedInstance.VersionManager;
				Assert.Equal( ZALDENEXServerHelper.EServer.Review, ZALDENEXNetManager.SharedInstance.BootAccessServer );
				Assert.False( vm.IsAppVersionUp() );
				// The CDN host from the table, then "asset", the type's name and the table's 7.
				Assert.Equal( listener.Url + "cdn/asset/abundle_card/7/", vm.GetAccessURL( VersionType.abundle_card, FileType.asset ) );
				Assert.True( vm.IsVersionUp( VersionType.abundle_card ) );
				Assert.Equal( "market://store", vm.GetStoreURL() );
			}
		}
	}
}
