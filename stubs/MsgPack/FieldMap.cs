// Stand-in for the MessagePack plug-in (MsgPack.Serialization): maps objects to and from their public fields for ObjectPacker.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace MsgPack.Serialization
{
	internal static class FieldMap
	{
		private const BindingFlags FIELDS = BindingFlags.Public | BindingFlags.Instance;

		internal static IDictionary ToMap( object o )
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			foreach( FieldInfo f in o.GetType().GetFields( FIELDS ) ) {
				map[f.Name] = f.GetValue( o );
			}
			return map;
		}

		/// <summary>
		/// Converts an unpacked value to type t: raw to string, arrays to arrays or lists, maps to
		/// dictionaries or to objects by field name (unknown names are skipped), numbers by
		/// Convert.ChangeType, nil to the type's default.
		/// </summary>
		internal static object ToType( object v, Type t )
		{
			if( v == null ) {
				return t.IsValueType ? Activator.CreateInstance( t ) : null;
			}
			if( t.IsInstanceOfType( v ) ) {
				return v;
			}
			byte[] raw = v as byte[];
			if( raw != null && t == typeof(string) ) {
				return Encoding.UTF8.GetString( raw );
			}
			if( t.IsEnum ) {
				return Enum.ToObject( t, Convert.ToInt64( v ) );
			}
			object[] array = v as object[];
			if( array != null && t.IsArray ) {
				Array result = Array.CreateInstance( t.GetElementType(), array.Length );
				for( int i = 0; i < array.Length; i++ ) {
					result.SetValue( ToType( array[i], t.GetElementType() ), i );
				}
				return result;
			}
			Type[] args = t.IsGenericType ? t.GetGenericArguments() : new Type[] { typeof(object), typeof(object) };
			if( array != null && typeof(IList).IsAssignableFrom( t ) ) {
				IList list = (IList)Activator.CreateInstance( t );
				foreach( object item in array ) {
					list.Add( ToType( item, args[0] ) );
				}
				return list;
			}
			IDictionary map = v as IDictionary;
			if( map != null && typeof(IDictionary).IsAssignableFrom( t ) ) {
				IDictionary dic = (IDictionary)Activator.CreateInstance( t );
				foreach( DictionaryEntry e in map ) {
					dic[ToType( e.Key, args[0] )] = ToType( e.Value, args[1] );
				}
				return dic;
			}
			if( map != null ) {
				object o = Activator.CreateInstance( t );
				foreach( DictionaryEntry e in map ) {
					FieldInfo f = t.GetField( (string)ToType( e.Key, typeof(string) ), FIELDS );
					if( f != null ) {
						f.SetValue( o, ToType( e.Value, f.FieldType ) );
					}
				}
				return o;
			}
			return Convert.ChangeType( v, t );
		}
	}
}
