using System.Collections.Generic;
using System.IO;
using Ionic.Zlib;

namespace MeldavelMC.Unity
{
	/// <summary>
	/// Keyed byte records kept in memory and saved as one file: zlib over
	/// [int32 n]{string key, int32 size, bytes}. ReadFrom replaces the records with the file's
	/// (none when the file is missing); WriteTo saves them only when something changed.
	/// </summary>
	public class DataFileContainer
	{
		private readonly string m_filePath;
		private readonly Dictionary<string, byte[]> m_records = new Dictionary<string, byte[]>();
		private bool m_bUpdated;

		public DataFileContainer( string saveFilePath )
		{
			m_filePath = saveFilePath;
		}

		public bool Exists( string key )
		{
			return m_records.ContainsKey( key );
		}

		/// <summary>
		/// Null when the key is not held.
		/// </summary>
		public byte[] Get( string key )
		{
			byte[] data;
			return m_records.TryGetValue( key, out data ) ? data : null;
		}

		/// <summary>
		/// A key already held is overwritten.
		/// </summary>
		public void Add( string key, byte[] data )
		{
			m_records[ key ] = data;
			m_bUpdated = true;
		}

		public void Remove( string key )
		{
			if( m_records.Remove( key ) ) m_bUpdated = true;
		}

		/// <summary>
		/// Empties the memory copy only; the file stays until the next WriteTo after a change.
		/// </summary>
		public void Clear()
		{
			m_records.Clear();
			m_bUpdated = false;
		}

		public void ReadFrom()
		{
			Clear();
			if( !File.Exists( m_filePath ) ) return;

			byte[] data = ZlibStream.UncompressBuffer( File.ReadAllBytes( m_filePath ) );
			using( BinaryReader reader = new BinaryReader( new MemoryStream( data ) ) )
			{
				int count = reader.ReadInt32();
				for( int i = 0; i < count; ++i )
				{
					string key = reader.ReadString();
					m_records[ key ] = reader.ReadBytes( reader.ReadInt32() );
				}
			}
		}

		public void WriteTo()
		{
			if( !m_bUpdated ) return;

			using( MemoryStream ms = new MemoryStream() )
			using( BinaryWriter writer = new BinaryWriter( ms ) )
			{
				writer.Write( m_records.Count );
				foreach( KeyValuePair<string, byte[]> record in m_records )
				{
					writer.Write( record.Key );
					writer.Write( record.Value.Length );
					writer.Write( record.Value );
				}
				writer.Flush();
				File.WriteAllBytes( m_filePath, ZlibStream.CompressBuffer( ms.ToArray() ) );
			}
			m_bUpdated = false;
		}
	}
}
