#pragma warning disable 0282
using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Room entry reply with ten enemy HP values. The values are not masked.
	/// </summary>
	public class RocMissionEventRoom : IMsgPack
	{

		public RocMissionEventRoom(){}

		public Int32 ClassCode{ get; protected set; }		///<summary>引当先のクラスID	</summary>
		public Int32 RoomTemplateId{ get; protected set; }		///<summary>ルームテンプレートID	</summary>
		public Int32 IsLast{ get; protected set; }		///<summary>最深部フラグ		</summary>
		public Int32 CanEnter{ get; protected set; }		///<summary>ルーム進入可否		</summary>
		public Int32 EnterCount{ get; protected set; }		///<summary>進入回数		</summary>
		public Int32 Hp0{ get; protected set; }		///<summary>敵ＨＰ０		</summary>
		public Int32 Hp1{ get; protected set; }		///<summary>敵ＨＰ１		</summary>
		public Int32 Hp2{ get; protected set; }		///<summary>敵ＨＰ２		</summary>
		public Int32 Hp3{ get; protected set; }		///<summary>敵ＨＰ３		</summary>
		public Int32 Hp4{ get; protected set; }		///<summary>敵ＨＰ４		</summary>
		public Int32 Hp5{ get; protected set; }		///<summary>敵ＨＰ５		</summary>
		public Int32 Hp6{ get; protected set; }		///<summary>敵ＨＰ６		</summary>
		public Int32 Hp7{ get; protected set; }		///<summary>敵ＨＰ７		</summary>
		public Int32 Hp8{ get; protected set; }		///<summary>敵ＨＰ８		</summary>
		public Int32 Hp9{ get; protected set; }		///<summary>敵ＨＰ９		</summary>
		/// <summary>
		/// Parse the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32(obj[0]);			//ClassCode;			//引当先のクラスID
			this.RoomTemplateId = Convert.ToInt32(obj[1]);			//RoomTemplateId;			//ルームテンプレートID
			this.IsLast = Convert.ToInt32(obj[2]);			//IsLast;			//最深部フラグ
			this.CanEnter = Convert.ToInt32(obj[3]);			//CanEnter;			//ルーム進入可否
			this.EnterCount = Convert.ToInt32(obj[4]);			//EnterCount;			//進入回数
			// Hp0 reads slot 5, so the slot for HpN is N + 5.
			this.Hp0 = Convert.ToInt32(obj[5]);			//Hp0;			//敵ＨＰ０
			this.Hp1 = Convert.ToInt32(obj[6]);			//Hp1;			//敵ＨＰ１
			this.Hp2 = Convert.ToInt32(obj[7]);			//Hp2;			//敵ＨＰ２
			this.Hp3 = Convert.ToInt32(obj[8]);			//Hp3;			//敵ＨＰ３
			this.Hp4 = Convert.ToInt32(obj[9]);			//Hp4;			//敵ＨＰ４
			this.Hp5 = Convert.ToInt32(obj[10]);			//Hp5;			//敵ＨＰ５
			this.Hp6 = Convert.ToInt32(obj[11]);			//Hp6;			//敵ＨＰ６
			this.Hp7 = Convert.ToInt32(obj[12]);			//Hp7;			//敵ＨＰ７
			this.Hp8 = Convert.ToInt32(obj[13]);			//Hp8;			//敵ＨＰ８
			// Slot 14 is the last read, so the array needs 15 entries.
			this.Hp9 = Convert.ToInt32(obj[14]);			//Hp9;			//敵ＨＰ９
		}	
	}
}
#pragma warning restore 0169,0282
