// Stand-in for the MessagePack plug-in (MsgPack): packs typed objects and unpacks them back to a given type.
using System.IO;
using MsgPack.Serialization;

namespace MsgPack
{
	/// <summary>
	/// Like BoxingPacker, but an object of any other class is written as a map of its public
	/// fields by name, and Unpack rebuilds the requested type from what was read.
	/// </summary>
	public class ObjectPacker
	{
		public byte[] Pack( object o )
		{
			MemoryStream ms = new MemoryStream();
			BoxingPacker.Write( ms, o, FieldMap.ToMap );
			return ms.ToArray();
		}

		public T Unpack<T>( byte[] buf )
		{
			return (T)FieldMap.ToType( new BoxingPacker().Unpack( buf ), typeof(T) );
		}
	}
}
