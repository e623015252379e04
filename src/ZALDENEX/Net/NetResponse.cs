using System;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	/// <summary>
	/// A reply of the API server. The body is one MessagePack array:
	/// [result code, server time (unix seconds), player id, [object, ...]], each object an array
	/// whose slot 0 is its ServerClassCode. A missing or unreadable body is a NETWORK_ERROR.
	/// </summary>
	public class NetResponse
	{
		public NetResponse( byte[] bytes )
		{
			ResultCode = ServerResultCode.NETWORK_ERROR;
			ResultObjects = new List<KeyValuePair<ServerClassCode, IMsgPack>>();
			if( bytes == null ) {
				return;
			}
			try {
				object[] reply = MsgPackHelper.Unpack( bytes );
				ServerTime = Convert.ToUInt64( reply[1] );
				PlayerId = Convert.ToInt32( reply[2] );
				foreach( object item in (object[])reply[3] ) {
					object[] fields = (object[])item;
					ServerClassCode code = (ServerClassCode)Convert.ToInt32( fields[0] );
					// The class is the one named like the code; an unknown number names none.
					Type type = Type.GetType( typeof( ServerClassCode ).Namespace + "." + code.ToString() );
					if( type == null ) {
						continue;
					}
					IMsgPack obj = (IMsgPack)Activator.CreateInstance( type );
					obj.Parse( fields );
					ResultObjects.Add( new KeyValuePair<ServerClassCode, IMsgPack>( code, obj ) );
				}
				ResultCode = (ServerResultCode)Convert.ToInt32( reply[0] );
			} catch( Exception e ) {
				UnityEngine.Debug.LogError( "NetResponse: unreadable reply: " + e.Message );
				ResultObjects.Clear();
			}
		}

		public ServerResultCode ResultCode { get; private set; }
		public ulong ServerTime { get; private set; }
		public int PlayerId { get; private set; }
		public List<KeyValuePair<ServerClassCode, IMsgPack>> ResultObjects { get; private set; }

		/// <summary>No success: no reply, or the server refused.</summary>
		public bool IsError { get { return ResultCode != ServerResultCode.SUCCESS; } }

		/// <summary>A reply arrived, but with a failure code.</summary>
		public bool IsServerError { get { return IsError && ResultCode != ServerResultCode.NETWORK_ERROR; } }

		/// <summary>The first object of the class, or null.</summary>
		public IMsgPack Find( ServerClassCode code )
		{
			return ResultObjects.Find( o => o.Key == code ).Value;
		}
	}
}
