/*
 * Saves and restores a MessagePack-serializable object as a file or byte array. Writing packs it
 * with ObjectPacker, zlib-compresses it and encrypts it with Define.CRYPT_KEY, and reading runs
 * the same steps in reverse.
 */
using MsgPack;
using MeldavelMC.Unity.IO;

/// <summary>
/// データファイルの読み書き、暗号化を行うクラス
/// </summary>
public class MsgPackFileRW
{
	/// <summary>
	/// ファイル書き出し
	/// </summary>
	public static void WriteFile<T>( T packData , string filePath )
	{
		ObjectPacker packer = new ObjectPacker();
		byte[] packed = packer.Pack( packData );
		packed = Ionic.Zlib.ZlibStream.CompressBuffer( packed );
		MCEncryptHelper.WriteToFile( packed, Define.CRYPT_KEY, filePath );
	}
	
	/// <summary>
	/// ファイル読み込み
	/// </summary>
	public static bool ReadFile<T>( string filePath, ref T packData )
	{
		byte[] dat = MeldavelMC.Unity.IO.MCEncryptHelper.ReadFromFile( Define.CRYPT_KEY, filePath );
		// A null result from ReadFromFile is reported as false and leaves packData unchanged.
		if( dat == null ) {
			return false;
		}

		dat = Ionic.Zlib.ZlibStream.UncompressBuffer( dat );
		ObjectPacker unpacker = new ObjectPacker();
		packData = unpacker.Unpack<T>( dat );
		return true;
	}
	
	/// <summary>
	/// 読み込み
	/// </summary>
	public static bool ReadFile<T>( byte[] data, ref T packData )
	{
		// Returns true whenever decryption, inflation and unpacking complete; any failure surfaces
		// as an exception.
		data = MCEncryptHelper.DecryptData( Define.CRYPT_KEY, data );
		data = Ionic.Zlib.ZlibStream.UncompressBuffer( data );
		ObjectPacker unpacker = new ObjectPacker();
		packData = unpacker.Unpack<T>( data );
		return true;
	}
}
