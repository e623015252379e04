// Stand-in for the game's server: its file host (host_cdn). Master tables, the language file, pack version lists, packs and sign boards,
// written in the layouts the client's readers take (ParamFile, Localization, *PackInfoList, *PackData).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using Ionic.Zlib;
using MsgPack;

namespace ZALDENEXServer
{
	/// <summary>
	/// Paths under host_cdn: &lt;file|asset&gt;/&lt;version type&gt;/&lt;version&gt;/[language/][OS/]&lt;name&gt;. Card packs add the
	/// language and OS folders, event packs the language folder (VersionManager.AddLocalize / AddRuntimeOS).
	/// </summary>
	public class FileHost
	{
		private const string VERSION_LIST = "0_v_v_0.dat";
		private static readonly string[] LANGUAGE_DIRS = { "00", "01" };	// NCLanguage Japanese, English
		private const string ANDROID_DIR = "02";
		// Files the client caches whole beside a type's packs (HomeIconFile, EffectConfigFile); nothing reads their
		// contents, so they are served empty.
		private static readonly Dictionary<string, string> CACHED_FILES = new Dictionary<string, string> {
			{ "eventdata", "home_icon.dat" }, { "abundle_battleeffect", "effect_config.dat" } };

		private ServerData m_data;

		public FileHost( ServerData data )
		{
			m_data = data;
		}

		/// <summary>The file at the path (segments after host_cdn), or null when there is none.</summary>
		public byte[] Get( string[] path )
		{
			if( path.Length < 4 || m_data.Version( path[1] ) < 0 || path[2] != m_data.Version( path[1] ).ToString() ) {
				return null;
			}
			string type = path[1];
			string name = path[path.Length - 1];
			if( path[0] == "file" && path.Length == 4 ) {
				if( type == "localize" ) {
					return LanguageFile( name );
				}
				return ( type == TableVersionType( name ) ) ? new BoxingPacker().Pack( m_data.Rows( name.Substring( 0, name.Length - 4 ) ) ) : null;
			}
			int folders = ( type == "abundle_card" ) ? 2 : ( type == "eventdata" ) ? 1 : 0;
			if( path[0] != "asset" || path.Length != 4 + folders
				|| ( folders > 0 && Array.IndexOf( LANGUAGE_DIRS, path[3] ) < 0 ) || ( folders > 1 && path[4] != ANDROID_DIR ) ) {
				return null;
			}
			string cached;
			if( CACHED_FILES.TryGetValue( type, out cached ) && name == cached ) {
				return new byte[0];
			}
			if( type == "abundle_banner" ) {
				foreach( JsonElement signboard in m_data.Settings.GetProperty( "signboards" ).EnumerateArray() ) {
					if( name == signboard.GetString() ) {
						return File.ReadAllBytes( Path.Combine( m_data.Dir, name ) );
					}
				}
			}
			return ( name == VERSION_LIST ) ? VersionList( type ) : Pack( type, name );
		}

		/// <summary>Tables named *_text or *_name are param_other, all others param_game (ParamNameExtensions).</summary>
		private static string TableVersionType( string file )
		{
			if( !file.StartsWith( "Tm_" ) || !file.EndsWith( ".dat" ) ) {
				return null;
			}
			string name = file.Substring( 0, file.Length - 4 );
			return ( name.EndsWith( "_text" ) || name.EndsWith( "_name" ) ) ? "param_other" : "param_game";
		}

		/// <summary>
		/// A language file with no entries (only a comment line): the dictionary text (ByteReader "key = value" lines)
		/// zlib-compressed, then every byte XOR 0xA5 (Localization.Load undoes it in the other order).
		/// </summary>
		private byte[] LanguageFile( string file )
		{
			foreach( JsonElement language in m_data.Settings.GetProperty( "languages" ).EnumerateArray() ) {
				if( file == language.GetString() + ".dat" ) {
					byte[] data = ZlibStream.CompressBuffer( Encoding.UTF8.GetBytes( "// " + language.GetString() + ": no entries\n" ) );
					for( int i = 0; i < data.Length; i++ ) {
						data[i] = (byte)( data[i] ^ 0xA5 );
					}
					return data;
				}
			}
			return null;
		}

		private List<JsonElement> Packs( string type )
		{
			List<JsonElement> packs = new List<JsonElement>();
			JsonElement list;
			if( m_data.Settings.GetProperty( "packs" ).TryGetProperty( type, out list ) ) {
				packs.AddRange( list.EnumerateArray() );
			}
			return packs;
		}

		/// <summary>zlib of [int32 count]{int32 ID, int32 Version}; a map pack (one split) adds int32 SplitID 0, SplitCount 0 (count - 1).</summary>
		private byte[] VersionList( string type )
		{
			List<JsonElement> packs = Packs( type );
			using( MemoryStream stream = new MemoryStream() )
			using( BinaryWriter writer = new BinaryWriter( stream ) ) {
				writer.Write( packs.Count );
				foreach( JsonElement pack in packs ) {
					writer.Write( pack.GetProperty( "id" ).GetInt32() );
					writer.Write( pack.GetProperty( "version" ).GetInt32() );
					if( type == "abundle_map" ) {
						writer.Write( 0 );
						writer.Write( 0 );
					}
				}
				writer.Flush();
				return ZlibStream.CompressBuffer( stream.ToArray() );
			}
		}

		/// <summary>
		/// &lt;ID&gt;.dat, raw: int32 ID, int32 Version, int32 count, {string image id, int32 size, bundle}. Each bundle is the
		/// engine stand-in's placeholder: the UTF-8 list of its asset names, here the one prefab named like the image; an event
		/// pack's entries are the events' rows.
		/// </summary>
		private byte[] Pack( string type, string file )
		{
			bool map = ( type == "abundle_map" );
			foreach( JsonElement pack in Packs( type ) ) {
				if( file != pack.GetProperty( "id" ).GetInt32() + ( map ? "_0.dat" : ".dat" ) ) {
					continue;
				}
				using( MemoryStream stream = new MemoryStream() )
				using( BinaryWriter writer = new BinaryWriter( stream ) ) {
					writer.Write( pack.GetProperty( "id" ).GetInt32() );
					writer.Write( pack.GetProperty( "version" ).GetInt32() );
					if( map ) {
						// <ID>_0.dat, the pack's only split: SplitID 0, SplitCount 0, MapIDList (the map's name), the split's id, its bundle.
						string name = pack.GetProperty( "assets" )[0].GetString();
						byte[] mapBundle = Encoding.UTF8.GetBytes( name + ".prefab\n" );
						writer.Write( 0 );
						writer.Write( 0 );
						writer.Write( name );
						writer.Write( pack.GetProperty( "id" ).GetInt32() + "_0" );
						writer.Write( mapBundle.Length );
						writer.Write( mapBundle );
						writer.Flush();
						return stream.ToArray();
					}
					writer.Write( pack.GetProperty( "assets" ).GetArrayLength() );
					foreach( JsonElement asset in pack.GetProperty( "assets" ).EnumerateArray() ) {
						// An event pack entry holds the event's rows (EventDataMP_list) as MessagePack.
						byte[] bundle = ( type == "eventdata" ) ? new BoxingPacker().Pack( m_data.Rows( "Tm_eventdata_" + asset.GetString() ) )
							: Encoding.UTF8.GetBytes( asset.GetString() + ".prefab\n" );
						writer.Write( asset.GetString() );
						writer.Write( bundle.Length );
						writer.Write( bundle );
					}
					writer.Flush();
					return stream.ToArray();
				}
			}
			return null;
		}
	}
}
