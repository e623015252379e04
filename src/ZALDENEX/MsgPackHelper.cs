using System;
using System.Text;
using ZALDENEX.Net;

namespace ZALDENEX
{
	/// <summary>
	/// Turns decoded MessagePack arrays into the Roc / Tm classes and primitive arrays. A null list
	/// (a slot that was nil or not an array) gives null; each call returns a fresh array.
	/// </summary>
	public static class MsgPackHelper
	{
		/// <summary>
		/// Each element is parsed by a new T. An element that is not an object array reaches
		/// Parse as null.
		/// </summary>
		public static T[] ParseArrayList<T>( object[] list ) where T : IMsgPack, new()
		{
			if( list == null ) {
				return null;
			}

			T[] result = new T[list.Length];
			for( int i = 0; i < list.Length; i++ ) {
				result[i] = new T();
				result[i].Parse( list[i] as object[] );
			}
			return result;
		}

		/// <summary>
		/// Each element is converted with Convert.ChangeType; raw bytes become UTF-8 text when T
		/// is string.
		/// </summary>
		public static T[] ParseToPrimitiveArray<T>( object[] list )
		{
			if( list == null ) {
				return null;
			}

			T[] result = new T[list.Length];
			for( int i = 0; i < list.Length; i++ ) {
				byte[] raw = list[i] as byte[];
				if( raw != null && typeof(T) == typeof(string) ) {
					result[i] = (T)(object)Encoding.UTF8.GetString( raw );
				} else {
					result[i] = (T)Convert.ChangeType( list[i], typeof(T) );
				}
			}
			return result;
		}

		/// <summary>
		/// Decodes one MessagePack value; null data, or a value that is not an array, gives null.
		/// </summary>
		public static object[] Unpack( byte[] data )
		{
			if( data == null ) {
				return null;
			}
			return new MsgPack.BoxingPacker().Unpack( data ) as object[];
		}
	}
}
