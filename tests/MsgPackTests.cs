/*
 * Packs nested object arrays with MsgPack's BoxingPacker, as the server would, then decodes them
 * through MsgPackHelper.Unpack and a Roc class's Parse. The tests check that nested rows, UTF-8
 * text and wide integers come back intact, and that a wrongly typed field throws.
 */
using System;
using System.Text;
using MsgPack;
using Xunit;
using ZALDENEX;
using ZALDENEX.Net;

namespace ZALDENEXTests
{
	// A reply as the server packs it, decoded by the program's own path: MsgPackHelper and a Roc class.
	public class MsgPackTests
	{
		/// <summary>
		/// Builds one friend row of 19 fields, in which only the id, name and registration time
		/// vary; text fields are sent as UTF-8 byte arrays, not strings.
		/// </summary>
		static object[] Friend( int id, string name, long registered )
		{
			return new object[] { 40, id, 3, Encoding.UTF8.GetBytes( name ), 12, 1, Encoding.UTF8.GetBytes( "" ),
				Encoding.UTF8.GetBytes( "よろしく" ), 1, 0, 1, 3, registered, 0, 2, 0, 0, 0, 0 };
		}

		[Fact]
		public void FriendListReplyParsesWithNestedFriends()
		{
			// The outer 2, 120 and 4 come back below as the total count, cheer point and cheer
			// count. The second friend's 5000000000 is past the 32-bit range, so it checks
			// decoding into the ulong RegisterDate.
			byte[] wire = new BoxingPacker().Pack( new object[] { 41, 2,
				new object[] { Friend( 7, "ゾンビ", 1700000000L ), Friend( 300000, "Bob", 5000000000L ) }, 120, 4 } );

			RocFriendList list = new RocFriendList();
			list.Parse( MsgPackHelper.Unpack( wire ) );

			Assert.Equal( 2, list.FriendTotalCount );
			Assert.Equal( 120, list.FriendCheerPoint );
			Assert.Equal( 4, list.FriendCheerCount );
			Assert.Equal( 2, list.FriendList.Length );
			Assert.Equal( "ゾンビ", list.FriendList[ 0 ].TargetPlayerName );
			Assert.Equal( "よろしく", list.FriendList[ 0 ].Text );
			Assert.Equal( 300000, list.FriendList[ 1 ].TargetPlayerId );
			Assert.Equal( 5000000000UL, list.FriendList[ 1 ].RegisterDate );
		}

		[Fact]
		public void FriendWithANonByteNameThrowsAsItsParserSays()
		{
			object[] friend = Friend( 7, "x", 1 );
			// Puts an integer where the name's bytes belong; the parse then ends in
			// ArgumentNullException.
			friend[ 3 ] = 5;
			byte[] wire = new BoxingPacker().Pack( new object[] { 41, 1, new object[] { friend }, 0, 0 } );
			Assert.Throws<ArgumentNullException>( () => new RocFriendList().Parse( MsgPackHelper.Unpack( wire ) ) );
		}

		[Fact]
		public void PrimitiveArraysTurnRawIntoTextAndWidenIntegers()
		{
			object[] arr = MsgPackHelper.Unpack( new BoxingPacker().Pack( new object[] { new object[] { "a", "bc" }, new object[] { 1, 300, 70000 } } ) );
			Assert.Equal( new[] { "a", "bc" }, MsgPackHelper.ParseToPrimitiveArray<string>( arr[ 0 ] as object[] ) );
			// 1, 300 and 70000 pack in different MsgPack integer widths and all come back as int.
			Assert.Equal( new[] { 1, 300, 70000 }, MsgPackHelper.ParseToPrimitiveArray<int>( arr[ 1 ] as object[] ) );
			Assert.Null( MsgPackHelper.ParseArrayList<RocFriend>( null ) );
		}
	}
}
