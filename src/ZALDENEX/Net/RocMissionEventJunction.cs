#pragma warning disable 0282
using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Junction event reply. All values are plain Int32.
	/// </summary>
	public class RocMissionEventJunction : IMsgPack
	{

		public RocMissionEventJunction(){}

		public Int32 ClassCode{ get; protected set; }		///<summary>引当先のクラスID	</summary>
		public Int32 Event{ get; protected set; }		///<summary>イベント	</summary>
		public Int32 EventCount{ get; protected set; }		///<summary>回数	</summary>
		public Int32 Answer{ get; protected set; }		///<summary>回答	</summary>
		/// <summary>
		/// Parse the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32(obj[0]);			//ClassCode;			//引当先のクラスID
			this.Event = Convert.ToInt32(obj[1]);			//Event;			//イベント
			this.EventCount = Convert.ToInt32(obj[2]);			//EventCount;			//回数
			this.Answer = Convert.ToInt32(obj[3]);			//Answer;			//回答
		}	
	}
}
#pragma warning restore 0169,0282
