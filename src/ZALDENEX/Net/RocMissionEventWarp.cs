#pragma warning disable 0282
using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Warp result code. The values are not masked.
	/// </summary>
	public class RocMissionEventWarp : IMsgPack
	{

		public RocMissionEventWarp(){}

		public Int32 ClassCode{ get; protected set; }		///<summary>引当先のクラスID	</summary>
		public Int32 Result{ get; protected set; }		///<summary>リザルト		</summary>
		/// <summary>
		/// Parse the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32(obj[0]);			//ClassCode;			//引当先のクラスID
			this.Result = Convert.ToInt32(obj[1]);			//Result;			//リザルト
		}	
	}
}
#pragma warning restore 0169,0282
