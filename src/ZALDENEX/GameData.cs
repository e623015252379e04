/*
 * Keeps each part either live in m_Parts or still packed in m_Packed, never both. Get and Set move
 * a key to the live side, Pack writes both sides back as flat key/value pairs, and Unpack rebuilds
 * only the packed side.
 */
using System;
using System.Collections.Generic;

namespace ZALDENEX
{
	/// <summary>
	/// ゲーム進行データのローカルセーブ。型ごとのデータ(MissionData など)を型名で持つ。
	/// 保存形式は [型名, データのPack結果] の並び。読み込んだデータは Get で初めて取り出すときに展開する。
	/// </summary>
	public class GameData
	{
		private Dictionary<string, IMsgPackSerializable> m_Parts = new Dictionary<string, IMsgPackSerializable>();
		private Dictionary<string, object[]> m_Packed = new Dictionary<string, object[]>();

		public GameData()
		{
		}

		/// <summary>
		/// 指定型のデータを返す。無ければ新しく作る。
		/// </summary>
		public T Get<T>() where T : class, IMsgPackSerializable, new()
		{
			// Keyed by the short type Name, so two part types with the same name in different
			// namespaces share one slot.
			string key = typeof(T).Name;
			IMsgPackSerializable part;
			if( m_Parts.TryGetValue( key, out part ) )
			{
				return part as T;
			}

			T data = new T();
			object[] packed;
			if( m_Packed.TryGetValue( key, out packed ) )
			{
				data.Unpack( packed );
				// Dropping the packed copy keeps Pack from writing this key twice.
				m_Packed.Remove( key );
			}
			m_Parts[key] = data;
			return data;
		}

		public void Set<T>( T data ) where T : class, IMsgPackSerializable, new()
		{
			string key = typeof(T).Name;
			// Same reason as in Get: the new object replaces any not yet opened packed data.
			m_Packed.Remove( key );
			m_Parts[key] = data;
		}

		public List<object> Pack()
		{
			List<object> result = new List<object>();
			foreach( KeyValuePair<string, IMsgPackSerializable> pair in m_Parts )
			{
				result.Add( pair.Key );
				result.Add( pair.Value.Pack() );
			}
			// まだ取り出していない読み込み済みデータもそのまま残す
			foreach( KeyValuePair<string, object[]> pair in m_Packed )
			{
				result.Add( pair.Key );
				result.Add( pair.Value );
			}
			return result;
		}

		public void Unpack( byte[] data )
		{
			m_Parts.Clear();
			m_Packed.Clear();
			if( data == null )
			{
				return;
			}

			object[] list = MsgPackHelper.Unpack( data );
			if( list == null )
			{
				return;
			}

			// Reads pairs and ignores an odd trailing element: with 5 elements, i runs 0 and 2 and
			// stops at 4.
			for( int i = 0; i + 1 < list.Length; i += 2 )
			{
				string key = list[i] as string;
				// A key decoded as raw bytes is read as UTF-8 text.
				if( key == null && list[i] is byte[] )
				{
					key = System.Text.Encoding.UTF8.GetString( (byte[])list[i] );
				}
				if( key != null )
				{
					// A value that is not an array is stored as null, and Get later hands that
					// null to the part's Unpack.
					m_Packed[key] = list[i + 1] as object[];
				}
			}
		}
	}
}
