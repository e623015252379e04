#pragma warning disable 0282
using System;
using ZALDENEX.Net;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Wrapper for the medal shop array. Only the class code is masked.
	/// </summary>
	public class RocMedalShopList : IMsgPack
	{
		protected const byte XOR_BIT8  = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;

		public RocMedalShopList(){}

		private Int32 _ClassCode;				///<summary>引当先のクラスID	</summary>
		/// <summary>
		/// 引当先のクラスID	
		/// </summary>
		/// <value>The type of the class.</value>
		public Int32 ClassCode
		{
			get { return _ClassCode ^ (Int32)0x7D7D7D7D; }
			set { this._ClassCode = value ^ (Int32)0x7D7D7D7D; }
		}
		/// <summary>
		/// The entries are kept as RocMedalShop objects, each masking its own fields.
		/// </summary>
		public RocMedalShop[] MedalShopList{ get; protected set; }		///<summary>メダルショップ情報</summary>
		/// <summary>
		/// Parse the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32(obj[0]);			//ClassCode;			//引当先のクラスID
			// If slot 1 is not an object array, the helper receives null.
			this.MedalShopList = MsgPackHelper.ParseArrayList<RocMedalShop>(obj[1] as object[]);			//MedalShopList;			//メダルショップ情報
		}	
	}
}
#pragma warning restore 0169,0282
