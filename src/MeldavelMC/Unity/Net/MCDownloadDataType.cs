namespace MeldavelMC.Unity.Net
{
	/// <summary>
	/// Kinds of download. The kind's name goes with each request, and its net priority orders the
	/// waiting requests: a higher value starts first.
	/// </summary>
	public sealed class MCDownloadDataType
	{
		public static readonly MCDownloadDataType Critical    = new MCDownloadDataType( "Critical", 60 );
		public static readonly MCDownloadDataType Begin       = new MCDownloadDataType( "Begin", 50 );
		public static readonly MCDownloadDataType LANGUAGE    = new MCDownloadDataType( "LANGUAGE", 50 );
		public static readonly MCDownloadDataType Important   = new MCDownloadDataType( "Important", 40 );
		public static readonly MCDownloadDataType RESOURCE    = new MCDownloadDataType( "RESOURCE", 30 );
		public static readonly MCDownloadDataType AssetBundle = new MCDownloadDataType( "AssetBundle", 20 );

		private readonly string m_name;
		private readonly int m_priority;

		private MCDownloadDataType( string name, int priority )
		{
			m_name = name;
			m_priority = priority;
		}

		public int GetNetPriority()
		{
			return m_priority;
		}

		public override string ToString()
		{
			return m_name;
		}
	}
}
