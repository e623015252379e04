// Stand-in for the MessagePack plug-in (MsgPack): packs boxed values and unpacks them to boxed values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MsgPack
{
	/// <summary>
	/// Raw comes back as byte[], arrays as object[], maps as Dictionary&lt;object, object&gt;, and
	/// integers as the type of their stored width: byte/ushort/uint/ulong for positive fix and
	/// UInt8..64, sbyte/short/int/long for negative fix and Int8..64. Packing writes strings as
	/// UTF-8 raw and integers in the smallest width.
	/// </summary>
	public class BoxingPacker
	{
		public byte[] Pack( object o )
		{
			MemoryStream ms = new MemoryStream();
			Write( ms, o, null );
			return ms.ToArray();
		}

		public object Unpack( byte[] buf )
		{
			int pos = 0;
			return Read( buf, ref pos );
		}

		/// <summary>
		/// toMap turns a value of any other type into a map (ObjectPacker); without it such a
		/// value throws ArgumentException.
		/// </summary>
		internal static void Write( Stream s, object o, Func<object, IDictionary> toMap )
		{
			if( o is Enum ) {
				o = Convert.ToInt64( o );
			}
			switch( Convert.GetTypeCode( o ) ) {
			case TypeCode.Empty:	s.WriteByte( (byte)TypePrefixes.Nil ); return;
			case TypeCode.Boolean:	s.WriteByte( (byte)( (bool)o ? TypePrefixes.True : TypePrefixes.False ) ); return;
			case TypeCode.SByte:
			case TypeCode.Byte:
			case TypeCode.Int16:
			case TypeCode.UInt16:
			case TypeCode.Int32:
			case TypeCode.UInt32:
			case TypeCode.Int64:	WriteInt( s, Convert.ToInt64( o ) ); return;
			case TypeCode.UInt64:	WriteUInt( s, (ulong)o ); return;
			case TypeCode.Single:	WriteBE( s, TypePrefixes.Float, (uint)BitConverter.SingleToInt32Bits( (float)o ), 4 ); return;
			case TypeCode.Double:	WriteBE( s, TypePrefixes.Double, (ulong)BitConverter.DoubleToInt64Bits( (double)o ), 8 ); return;
			case TypeCode.String:	o = Encoding.UTF8.GetBytes( (string)o ); break;
			}

			byte[] raw = o as byte[];
			IDictionary map = o as IDictionary;
			IList list = o as IList;
			if( raw != null ) {
				WriteHead( s, raw.Length, TypePrefixes.FixRaw, 31, TypePrefixes.Raw16, TypePrefixes.Raw32 );
				s.Write( raw, 0, raw.Length );
			} else if( list != null ) {
				WriteHead( s, list.Count, TypePrefixes.FixArray, 15, TypePrefixes.Array16, TypePrefixes.Array32 );
				foreach( object item in list ) {
					Write( s, item, toMap );
				}
			} else {
				if( map == null ) {
					if( toMap == null ) {
						throw new ArgumentException( "MessagePack: cannot pack " + o.GetType() );
					}
					map = toMap( o );
				}
				WriteHead( s, map.Count, TypePrefixes.FixMap, 15, TypePrefixes.Map16, TypePrefixes.Map32 );
				foreach( DictionaryEntry e in map ) {
					Write( s, e.Key, toMap );
					Write( s, e.Value, toMap );
				}
			}
		}

		private static void WriteInt( Stream s, long v )
		{
			if( v >= 0 )				WriteUInt( s, (ulong)v );
			else if( v >= -32 )			s.WriteByte( (byte)v );
			else if( v >= sbyte.MinValue )	WriteBE( s, TypePrefixes.Int8, (ulong)v, 1 );
			else if( v >= short.MinValue )	WriteBE( s, TypePrefixes.Int16, (ulong)v, 2 );
			else if( v >= int.MinValue )	WriteBE( s, TypePrefixes.Int32, (ulong)v, 4 );
			else						WriteBE( s, TypePrefixes.Int64, (ulong)v, 8 );
		}

		private static void WriteUInt( Stream s, ulong v )
		{
			if( v < 0x80 )				s.WriteByte( (byte)v );
			else if( v <= byte.MaxValue )	WriteBE( s, TypePrefixes.UInt8, v, 1 );
			else if( v <= ushort.MaxValue )	WriteBE( s, TypePrefixes.UInt16, v, 2 );
			else if( v <= uint.MaxValue )	WriteBE( s, TypePrefixes.UInt32, v, 4 );
			else						WriteBE( s, TypePrefixes.UInt64, v, 8 );
		}

		private static void WriteHead( Stream s, int count, TypePrefixes fix, int fixMax, TypePrefixes p16, TypePrefixes p32 )
		{
			if( count <= fixMax )				s.WriteByte( (byte)( (int)fix | count ) );
			else if( count <= ushort.MaxValue )	WriteBE( s, p16, (ulong)count, 2 );
			else							WriteBE( s, p32, (ulong)count, 4 );
		}

		private static void WriteBE( Stream s, TypePrefixes prefix, ulong v, int size )
		{
			s.WriteByte( (byte)prefix );
			for( int i = size - 1; i >= 0; i-- ) {
				s.WriteByte( (byte)( v >> ( 8 * i ) ) );
			}
		}

		private static object Read( byte[] b, ref int p )
		{
			byte t = b[p++];
			if( t < 0x80 )			return t;
			if( t >= 0xe0 )			return (sbyte)t;
			if( ( t & 0xe0 ) == 0xa0 )	return ReadRaw( b, ref p, t & 0x1f );
			if( ( t & 0xf0 ) == 0x90 )	return ReadArray( b, ref p, t & 0x0f );
			if( ( t & 0xf0 ) == 0x80 )	return ReadMap( b, ref p, t & 0x0f );
			switch( (TypePrefixes)t ) {
			case TypePrefixes.Nil:		return null;
			case TypePrefixes.False:	return false;
			case TypePrefixes.True:		return true;
			case TypePrefixes.Float:	return BitConverter.Int32BitsToSingle( (int)ReadBE( b, ref p, 4 ) );
			case TypePrefixes.Double:	return BitConverter.Int64BitsToDouble( (long)ReadBE( b, ref p, 8 ) );
			case TypePrefixes.UInt8:	return (byte)ReadBE( b, ref p, 1 );
			case TypePrefixes.UInt16:	return (ushort)ReadBE( b, ref p, 2 );
			case TypePrefixes.UInt32:	return (uint)ReadBE( b, ref p, 4 );
			case TypePrefixes.UInt64:	return ReadBE( b, ref p, 8 );
			case TypePrefixes.Int8:		return (sbyte)ReadBE( b, ref p, 1 );
			case TypePrefixes.Int16:	return (short)ReadBE( b, ref p, 2 );
			case TypePrefixes.Int32:	return (int)ReadBE( b, ref p, 4 );
			case TypePrefixes.Int64:	return (long)ReadBE( b, ref p, 8 );
			case TypePrefixes.Raw16:	return ReadRaw( b, ref p, (int)ReadBE( b, ref p, 2 ) );
			case TypePrefixes.Raw32:	return ReadRaw( b, ref p, (int)ReadBE( b, ref p, 4 ) );
			case TypePrefixes.Array16:	return ReadArray( b, ref p, (int)ReadBE( b, ref p, 2 ) );
			case TypePrefixes.Array32:	return ReadArray( b, ref p, (int)ReadBE( b, ref p, 4 ) );
			case TypePrefixes.Map16:	return ReadMap( b, ref p, (int)ReadBE( b, ref p, 2 ) );
			case TypePrefixes.Map32:	return ReadMap( b, ref p, (int)ReadBE( b, ref p, 4 ) );
			// str8 and bin8/16/32 of the newer format are read as raw too.
			case (TypePrefixes)0xd9:
			case (TypePrefixes)0xc4:	return ReadRaw( b, ref p, (int)ReadBE( b, ref p, 1 ) );
			case (TypePrefixes)0xc5:	return ReadRaw( b, ref p, (int)ReadBE( b, ref p, 2 ) );
			case (TypePrefixes)0xc6:	return ReadRaw( b, ref p, (int)ReadBE( b, ref p, 4 ) );
			}
			throw new FormatException( "MessagePack: unknown prefix 0x" + t.ToString( "x2" ) );
		}

		private static ulong ReadBE( byte[] b, ref int p, int size )
		{
			ulong v = 0;
			for( int i = 0; i < size; i++ ) {
				v = ( v << 8 ) | b[p++];
			}
			return v;
		}

		private static byte[] ReadRaw( byte[] b, ref int p, int len )
		{
			byte[] raw = new byte[len];
			Array.Copy( b, p, raw, 0, len );
			p += len;
			return raw;
		}

		private static object[] ReadArray( byte[] b, ref int p, int count )
		{
			object[] array = new object[count];
			for( int i = 0; i < count; i++ ) {
				array[i] = Read( b, ref p );
			}
			return array;
		}

		private static Dictionary<object, object> ReadMap( byte[] b, ref int p, int count )
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			for( int i = 0; i < count; i++ ) {
				object key = Read( b, ref p );
				map[key] = Read( b, ref p );
			}
			return map;
		}
	}
}
