/*
 * Carries one point-change notice. Parse reads the class code, point type, new value and previous
 * value from obj[0] to obj[3], all kept XORed with XOR_BIT32. RocPlayerSync.UpdateFrom passes
 * Type, NowPoint and OldPoint on to its point/value handler, which acts only on type 10.
 */
using System;
using IO = System.IO;

namespace ZALDENEX.Net
{
	/// <summary>
	/// POINT情報.
	/// </summary>
	public class RocPointInfo : IMsgPack
	{
		//暗号化キー
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;
		
		private int _ClassCode;
		/// <summary>
		/// 種類.
		/// </summary>
		public int ClassCode
		{
			get
			{
				return _ClassCode ^ (int)XOR_BIT32;
			}
			set
			{
				_ClassCode = value ^ (int)XOR_BIT32;
			}
		}

		/// <summary>
		/// RocPlayerSync uses this as its switch key; values other than 10 are logged there as
		/// unknown.
		/// </summary>
		private int _Type;
		/// <summary>
		/// POINT種類ID.
		/// </summary>
		public int Type
		{
			get
			{
				return _Type ^ (int)XOR_BIT32;
			}
			set
			{
				_Type = value ^ (int)XOR_BIT32;
			}
		}

		private int _NowPoint;
		/// <summary>
		/// 現在のPOINT.
		/// </summary>
		public int NowPoint
		{
			get
			{
				return _NowPoint ^ (int)XOR_BIT32;
			}
			set
			{
				_NowPoint = value ^ (int)XOR_BIT32;
			}
		}

		private int _OldPoint;
		/// <summary>
		/// 変更前のPOINT.
		/// </summary>
		public int OldPoint
		{
			get
			{
				return _OldPoint ^ (int)XOR_BIT32;
			}
			set
			{
				_OldPoint = value ^ (int)XOR_BIT32;
			}
		}
		
		/// <summary>
		/// An array shorter than four slots throws IndexOutOfRangeException after the earlier
		/// properties are set; a null slot converts to 0.
		/// </summary>
		public void Parse( object[] obj )
		{
			//種類.
			ClassCode = Convert.ToInt32( obj[0] );

			//POINT種類ID.
			Type = Convert.ToInt32( obj[1] );

			//現在のPOINT.
			NowPoint = Convert.ToInt32( obj[2] );

			//変更前のPOINT.
			OldPoint = Convert.ToInt32( obj[3] );
		}
	}
}
