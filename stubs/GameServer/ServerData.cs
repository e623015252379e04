// Stand-in for the game's server: its data folder (server.json and the master tables Tm_*.json), read with System.Text.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace ZALDENEXServer
{
	/// <summary>
	/// The settings and master tables. A table file is {"columns": [...], "rows": [[...], ...]}, each row in the
	/// column order the matching Tm_* class parses; "{host}" in a text cell becomes the server's own address.
	/// </summary>
	public class ServerData
	{
		private static readonly JsonDocumentOptions JSON_OPTIONS = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };

		// The boot row's version columns, from column 9 on (Tm_version_list_list).
		private const int FIRST_VERSION_COLUMN = 9;
		private static readonly string[] VERSION_COLUMNS = { "param_game", "param_other", "abundle_card", "abundle_map", "abundle_itemicon",
			"abundle_model", "abundle_battleeffect", "abundle_chara", "abundle_charaicon", "abundle_silhouetteicon", "abundle_attributeicon",
			"abundle_banner", "eventdata", "localize", "media_movie" };

		private Dictionary<string, object[]> m_tables = new Dictionary<string, object[]>();

		public ServerData( string dir, string host )
		{
			Dir = dir;
			using( JsonDocument doc = JsonDocument.Parse( File.ReadAllText( Path.Combine( dir, "server.json" ) ), JSON_OPTIONS ) ) {
				Settings = doc.RootElement.Clone();
			}
			foreach( string path in Directory.GetFiles( dir, "Tm_*.json" ) ) {
				string name = Path.GetFileNameWithoutExtension( path );
				using( JsonDocument doc = JsonDocument.Parse( File.ReadAllText( path ), JSON_OPTIONS ) ) {
					int columns = doc.RootElement.GetProperty( "columns" ).GetArrayLength();
					List<object> rows = new List<object>();
					foreach( JsonElement row in doc.RootElement.GetProperty( "rows" ).EnumerateArray() ) {
						if( row.GetArrayLength() != columns ) {
							throw new InvalidDataException( name + ": a row has " + row.GetArrayLength() + " cells for " + columns + " columns" );
						}
						rows.Add( ToValue( row, host ) );
					}
					m_tables[name] = rows.ToArray();
				}
			}
		}

		public JsonElement Settings { get; private set; }
		public string Dir { get; private set; }

		/// <summary>The rows of a table; a table without a data file has none.</summary>
		public object[] Rows( string name )
		{
			object[] rows;
			return m_tables.TryGetValue( name, out rows ) ? rows : new object[0];
		}

		public int Setting( string section, string key )
		{
			return Settings.GetProperty( section ).GetProperty( key ).GetInt32();
		}

		/// <summary>The version of a data type (a version column of the boot row); -1 for any other name.</summary>
		public int Version( string type )
		{
			int column = Array.IndexOf( VERSION_COLUMNS, type );
			return ( column < 0 ) ? -1 : Convert.ToInt32( BootRow()[FIRST_VERSION_COLUMN + column] );
		}

		/// <summary>The boot table row of the app version the server serves.</summary>
		public object[] BootRow()
		{
			return (object[])Rows( "Tm_version_list" )[0];
		}

		/// <summary>JSON to the values MsgPack.BoxingPacker writes: integers, text, arrays.</summary>
		private static object ToValue( JsonElement e, string host )
		{
			switch( e.ValueKind ) {
			case JsonValueKind.Number:
				long l;
				return e.TryGetInt64( out l ) ? (object)l : (object)e.GetUInt64();
			case JsonValueKind.String:	return e.GetString().Replace( "{host}", host );
			case JsonValueKind.True:	return 1;
			case JsonValueKind.False:	return 0;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach( JsonElement item in e.EnumerateArray() ) {
					list.Add( ToValue( item, host ) );
				}
				return list.ToArray();
			}
			return null;
		}
	}
}
