#pragma warning disable 0282
using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Damage per enemy slot. These numbers are stored plainly, without masking.
	/// </summary>
	public class RocMissionEnemy : IMsgPack
	{

		public RocMissionEnemy(){}

		/// <summary>
		/// The setters are protected, so only Parse or a subclass can change the values.
		/// </summary>
		public Int32 ClassCode{ get; protected set; }		///<summary>引当先のクラスID	</summary>
		public Int32 Damage0{ get; protected set; }		///<summary>与ダメージ０		</summary>
		public Int32 Damage1{ get; protected set; }		///<summary>与ダメージ１		</summary>
		public Int32 Damage2{ get; protected set; }		///<summary>与ダメージ２		</summary>
		public Int32 Damage3{ get; protected set; }		///<summary>与ダメージ３		</summary>
		public Int32 Damage4{ get; protected set; }		///<summary>与ダメージ４		</summary>
		public Int32 Damage5{ get; protected set; }		///<summary>与ダメージ５		</summary>
		public Int32 Damage6{ get; protected set; }		///<summary>与ダメージ６		</summary>
		public Int32 Damage7{ get; protected set; }		///<summary>与ダメージ７		</summary>
		public Int32 Damage8{ get; protected set; }		///<summary>与ダメージ８		</summary>
		public Int32 Damage9{ get; protected set; }		///<summary>与ダメージ９		</summary>
		/// <summary>
		/// Parse the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32(obj[0]);			//ClassCode;			//引当先のクラスID
			// Damage0 reads slot 1, so each damage index is one less than its array slot.
			this.Damage0 = Convert.ToInt32(obj[1]);			//Damage0;			//与ダメージ０
			this.Damage1 = Convert.ToInt32(obj[2]);			//Damage1;			//与ダメージ１
			this.Damage2 = Convert.ToInt32(obj[3]);			//Damage2;			//与ダメージ２
			this.Damage3 = Convert.ToInt32(obj[4]);			//Damage3;			//与ダメージ３
			this.Damage4 = Convert.ToInt32(obj[5]);			//Damage4;			//与ダメージ４
			this.Damage5 = Convert.ToInt32(obj[6]);			//Damage5;			//与ダメージ５
			this.Damage6 = Convert.ToInt32(obj[7]);			//Damage6;			//与ダメージ６
			this.Damage7 = Convert.ToInt32(obj[8]);			//Damage7;			//与ダメージ７
			this.Damage8 = Convert.ToInt32(obj[9]);			//Damage8;			//与ダメージ８
			// Slot 10 is the last read, so the array needs at least 11 entries.
			this.Damage9 = Convert.ToInt32(obj[10]);			//Damage9;			//与ダメージ９
		}	
	}
}
#pragma warning restore 0169,0282
