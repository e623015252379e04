using System.Collections.Generic;

namespace ZALDENEX.Net
{
	/// <summary>
	/// The last object received of each class, and the last readable reply.
	/// </summary>
	public class NetCaches
	{
		private Dictionary<ServerClassCode, IMsgPack> m_objects = new Dictionary<ServerClassCode, IMsgPack>();

		public NetCaches()
		{
			LastResultBase = new NetResponse( null );
		}

		public NetResponse LastResultBase { get; private set; }

		/// <summary>null when no object of the class has arrived.</summary>
		public IMsgPack this[ServerClassCode code]
		{
			get {
				IMsgPack obj;
				m_objects.TryGetValue( code, out obj );
				return obj;
			}
		}

		public void Update( NetResponse res )
		{
			LastResultBase = res;
			foreach( KeyValuePair<ServerClassCode, IMsgPack> pair in res.ResultObjects ) {
				m_objects[pair.Key] = pair.Value;
			}
		}
	}
}
