// Stand-in for the device key chain plug-in (KeyChainBinding): keeps the items in a file under the folder given to Init.
using System.Collections.Generic;
using System.IO;

public class KeyChainBinding
{
	private static string ms_FilePath;
	private static Dictionary<string, string> ms_Items = new Dictionary<string, string>();

	/// <summary>
	/// Loads the items saved under dir. key is the device store's key; the items are kept as they
	/// are.
	/// </summary>
	public static void Init( string dir, string key )
	{
		ms_FilePath = Path.Combine( dir, "keychain.dat" );
		ms_Items.Clear();
		if( !File.Exists( ms_FilePath ) ) {
			return;
		}
		using( BinaryReader reader = new BinaryReader( File.OpenRead( ms_FilePath ) ) ) {
			for( int n = reader.ReadInt32(); n > 0; n-- ) {
				string name = reader.ReadString();
				ms_Items[name] = reader.ReadString();
			}
		}
	}

	/// <summary>null when the item was never set or was deleted.</summary>
	public static string GetItem( string name )
	{
		string value;
		return ms_Items.TryGetValue( name, out value ) ? value : null;
	}

	/// <summary>A null value deletes the item.</summary>
	public static void SetItem( string name, string value )
	{
		if( value == null ) {
			DeleteItem( name );
			return;
		}
		ms_Items[name] = value;
		Save();
	}

	public static void DeleteItem( string name )
	{
		if( ms_Items.Remove( name ) ) {
			Save();
		}
	}

	private static void Save()
	{
		Directory.CreateDirectory( Path.GetDirectoryName( ms_FilePath ) );
		using( BinaryWriter writer = new BinaryWriter( File.Create( ms_FilePath ) ) ) {
			writer.Write( ms_Items.Count );
			foreach( KeyValuePair<string, string> item in ms_Items ) {
				writer.Write( item.Key );
				writer.Write( item.Value );
			}
		}
	}
}
