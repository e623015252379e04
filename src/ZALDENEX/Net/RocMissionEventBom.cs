#pragma warning disable 0282
using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Reply to a move request, holding an answer code. The values are not masked.
	/// </summary>
	public class RocMissionEventBom : IMsgPack
	{

		public RocMissionEventBom(){}

		public Int32 ClassCode{ get; protected set; }		///<summary>引当先のクラスID	</summary>
		public Int32 Answer{ get; protected set; }		///<summary>移動可否回答	</summary>
		/// <summary>
		/// Parse the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32(obj[0]);			//ClassCode;			//引当先のクラスID
			this.Answer = Convert.ToInt32(obj[1]);			//Answer;			//移動可否回答
		}	
	}
}
#pragma warning restore 0169,0282
