namespace ZALDENEX.Net
{
	/// <summary>
	/// What this client build reports to the servers.
	/// </summary>
	public static class ZALDENEXServerHelper
	{
		/// <summary>The server set the boot table sends the client to.</summary>
		public enum EServer
		{
			Release,
			Review,		// the app version is under store review
		}

		// App version 1.00.00, build 0.
		private const int APP_VERSION = 10000;
		private const int OS_BUILD_VERSION = 0;

		/// <summary>
		/// The app version this client is known by on the server (the "app" column of the boot
		/// table). Every server knows one build by the same number.
		/// </summary>
		public static int ClientVersions( EServer server )
		{
			return APP_VERSION;
		}

		/// <summary>Build number of the OS-specific package, shown after the app version.</summary>
		public static int OSVersion( EServer server )
		{
			return OS_BUILD_VERSION;
		}
	}
}
