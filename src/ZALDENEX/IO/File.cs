using MeldavelMC.Unity;

namespace ZALDENEX.IO
{
	/// <summary>
	/// The game's file access. While FileIOHelper.IsBootLoad is set, a write goes to a temporary
	/// file that then replaces the target, so an interrupted boot never leaves a partial file.
	/// </summary>
	public static class File
	{
		private const string TEMP_EXTENSION = ".tmp";

		public static bool Exists( string path )
		{
			return System.IO.File.Exists( path );
		}

		public static byte[] ReadAllBytes( string path )
		{
			return System.IO.File.ReadAllBytes( path );
		}

		public static void WriteAllBytes( string path, byte[] bytes )
		{
			if( !FileIOHelper.IsBootLoad )
			{
				System.IO.File.WriteAllBytes( path, bytes );
				return;
			}
			string tempPath = path + TEMP_EXTENSION;
			System.IO.File.WriteAllBytes( tempPath, bytes );
			System.IO.File.Move( tempPath, path, true );
		}

		/// <summary>
		/// Writes paths[i] with datas[i] for each pair, in order.
		/// </summary>
		public static void WriteAllBytes( string[] paths, byte[][] datas )
		{
			for( int i = 0; i < paths.Length; ++i ) WriteAllBytes( paths[ i ], datas[ i ] );
		}

		/// <summary>
		/// A missing file is not an error.
		/// </summary>
		public static void Delete( string path )
		{
			if( !System.IO.File.Exists( path ) ) return;
			System.IO.File.Delete( path );
		}
	}
}
