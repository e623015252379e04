/*
 * Carries tutorial progress. Parse fills a class code, a count and an end flag from obj[0] to
 * obj[2], each converted with Convert.ToInt32 and kept XORed with XOR_BIT32 in its backing field.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace ZALDENEX.Net
{
	//=================================================================
	/// <summary>
	/// プレイヤーのチュートリアル進行情報.
	/// </summary>
	//-----------------------------------------------------------------
	public class RocPlayerTutorial : IMsgPack
	{
		//暗号化キー
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;
		
		/// <summary>
		/// Backing fields start at 0, so a getter called before Parse returns the key, not 0.
		/// </summary>
		private int _ClassCode;
		/// <summary>
		/// 種類.
		/// </summary>
		public int ClassCode {
			get {
				return _ClassCode^(int)XOR_BIT32;
			}
			set {
				_ClassCode=value^(int)XOR_BIT32;
			}
		}
		
		private int _TutorialCount;
		public int TutorialCount {
			get {
				return _TutorialCount^(int)XOR_BIT32;
			}
			set {
				_TutorialCount=value^(int)XOR_BIT32;
			}
		}
		
		private int _IsTutorialEnd;
		/// <summary>
		/// An int rather than a bool; it holds whatever obj[2] converts to, with no check that the
		/// value is 0 or 1.
		/// </summary>
		public int IsTutorialEnd {
			get {
				return _IsTutorialEnd^(int)XOR_BIT32;
			}
			set {
				_IsTutorialEnd=value^(int)XOR_BIT32;
			}
		}


		public void Parse( object[] obj )
		{
			//種類.
			ClassCode = Convert.ToInt32( obj[0] );

			//チュートリアル回数.
			TutorialCount = Convert.ToInt32( obj[1] );

			//チュートリアル終了フラグ.
			IsTutorialEnd = Convert.ToInt32( obj[2] );
		}
	}
}
