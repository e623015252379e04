#pragma warning disable 0282
using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Remaining event count for a byway. The values are not masked.
	/// </summary>
	public class RocMissionEventByway : IMsgPack
	{

		public RocMissionEventByway(){}

		public Int32 ClassCode{ get; protected set; }		///<summary>引当先のクラスID	</summary>
		public Int32 EventCount{ get; protected set; }		///<summary>わき道残りイベント数	</summary>
		/// <summary>
		/// Parse the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32(obj[0]);			//ClassCode;			//引当先のクラスID
			this.EventCount = Convert.ToInt32(obj[1]);			//EventCount;			//わき道残りイベント数
		}	
	}
}
#pragma warning restore 0169,0282
