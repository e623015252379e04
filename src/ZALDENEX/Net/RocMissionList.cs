#pragma warning disable 0282
using System;
using ZALDENEX.Net;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Mission list. Its class code is stored unmasked.
	/// </summary>
	public class RocMissionList : IMsgPack
	{

		public RocMissionList(){}

		public Int32 ClassCode{ get; protected set; }		///<summary>引当先のクラスID	</summary>
		public RocMission[] MissionList{ get; protected set; }		///<summary>ミッション情報	</summary>
		/// <summary>
		/// Parse the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32(obj[0]);			//ClassCode;			//引当先のクラスID
			this.MissionList = MsgPackHelper.ParseArrayList<RocMission>(obj[1] as object[]);			//MissionList;			//ミッション情報
		}	
	}
}
#pragma warning restore 0169,0282
