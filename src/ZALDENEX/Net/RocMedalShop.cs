#pragma warning disable 0282
using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// A single medal shop entry. All of its numbers are masked.
	/// </summary>
	public class RocMedalShop : IMsgPack
	{
		protected const byte XOR_BIT8  = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;

		public RocMedalShop(){}

		private Int32 _ClassCode;				///<summary>引当先のクラスID	</summary>
		/// <summary>
		/// 引当先のクラスID	
		/// </summary>
		/// <value>The type of the class.</value>
		public Int32 ClassCode
		{
			// A field that has never been written reads back as the mask, not zero.
			get { return _ClassCode ^ (Int32)0x7D7D7D7D; }
			set { this._ClassCode = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _ItemTemplateId;				///<summary>アイテムテンプレートID</summary>
		/// <summary>
		/// アイテムテンプレートID
		/// </summary>
		/// <value>The item template identifier.</value>
		public Int32 ItemTemplateId
		{
			get { return _ItemTemplateId ^ (Int32)0x7D7D7D7D; }
			set { this._ItemTemplateId = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _Count;				///<summary>所持数	</summary>
		/// <summary>
		/// 所持数	
		/// </summary>
		/// <value>The count.</value>
		public Int32 Count
		{
			get { return _Count ^ (Int32)0x7D7D7D7D; }
			set { this._Count = value ^ (Int32)0x7D7D7D7D; }
		}
		private UInt64 _RegisterDate;				///<summary>習得日	</summary>
		/// <summary>
		/// 習得日	
		/// </summary>
		/// <value>The register date.</value>
		public UInt64 RegisterDate
		{
			get { return _RegisterDate ^ (UInt64)0x7D7D7D7D7D7D7D7D; }
			set { this._RegisterDate = value ^ (UInt64)0x7D7D7D7D7D7D7D7D; }
		}
		private UInt64 _UpdateDate;				///<summary>更新日	</summary>
		/// <summary>
		/// 更新日	
		/// </summary>
		/// <value>The update date.</value>
		public UInt64 UpdateDate
		{
			get { return _UpdateDate ^ (UInt64)0x7D7D7D7D7D7D7D7D; }
			set { this._UpdateDate = value ^ (UInt64)0x7D7D7D7D7D7D7D7D; }
		}
		/// <summary>
		/// Parse the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32(obj[0]);			//ClassCode;			//引当先のクラスID
			this.ItemTemplateId = Convert.ToInt32(obj[1]);			//ItemTemplateId;			//アイテムテンプレートID
			// Values outside Int32 range throw OverflowException. A null slot becomes 0.
			this.Count = Convert.ToInt32(obj[2]);			//Count;			//所持数
			// The dates go through Convert.ToUInt64, which throws on negative numbers.
			this.RegisterDate = Convert.ToUInt64(obj[3]);			//RegisterDate;			//習得日
			this.UpdateDate = Convert.ToUInt64(obj[4]);			//UpdateDate;			//更新日
		}	
	}
}
#pragma warning restore 0169,0282
