using UnityEngine;

namespace ZALDENEX.IO
{
	/// <summary>
	/// The game's folder access. Delete takes a flag that says whether a failure to delete
	/// (a file in use, no permission) is thrown or only logged.
	/// </summary>
	public static class Directory
	{
		public static bool Exists( string path )
		{
			return System.IO.Directory.Exists( path );
		}

		public static void CreateDirectory( string path )
		{
			System.IO.Directory.CreateDirectory( path );
		}

		public static void Delete( string path, bool recursive, bool throwError )
		{
			try
			{
				System.IO.Directory.Delete( path, recursive );
			}
			catch( System.Exception e )
			{
				if( throwError || !( e is System.IO.IOException || e is System.UnauthorizedAccessException ) ) throw;
				Debug.LogWarning( "[Directory] Delete failed: " + path + " : " + e.Message );
			}
		}
	}
}
