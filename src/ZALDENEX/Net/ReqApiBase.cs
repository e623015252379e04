using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// One API request. Its public fields are posted form-urlencoded under their own names
	/// (NetConnectInfo.GetPostData); properties are not posted. Made by NetCommand.ToRequest().
	/// </summary>
	public abstract class ReqApiBase
	{
		// Sent with every request.
		public string account_id;
		public int app_version;

		public NetCommand Command { get; set; }

		/// <summary>
		/// Sends this request on a new connection component; didEnd gets the response after the
		/// manager has applied it to the caches.
		/// </summary>
		public void ConnectToServer( Action<NetResponse> didEnd )
		{
			ZALDENEXNetManager.SharedInstance.gameObject.AddComponent<ZALDENEXHttpsConnection>().ConnectToServer( this, didEnd );
		}
	}
}
