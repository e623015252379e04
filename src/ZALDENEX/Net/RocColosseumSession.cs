using System;

namespace ZALDENEX.Net
{
	/// <summary>闘技場セッション情報</summary>
	public class RocColosseumSession : IMsgPack
	{
		/// <summary>8bit XOR value</summary>
		protected const byte XOR_BIT8 = 0x7D;
		/// <summary>16bit XOR value</summary>
		protected const ushort XOR_BIT16 = 0x7D7D;
		/// <summary>32bit XOR value</summary>
		protected const uint XOR_BIT32 = 0x7D7D7D7D;
		/// <summary>64bit XOR value</summary>
		protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;

		/// <summary>クラスコード</summary>
		// Class code.
		private Int32 _ClassCode;
		/// <summary>連勝倍率</summary>
		// Win streak ratio.
		private Int32 _ChainRate;
		/// <summary>獲得ポイント</summary>
		// Points earned.
		private Int32 _GainPoint;
		/// <summary>累計獲得ポイント</summary>
		// Points earned on accumulation.
		private Int32 _TotalGainPoint;
		/// <summary>順位</summary>
		// Ranking.
		private Int32 _Rank;

		/// <summary>クラスコード</summary>
		// Class code.
		public Int32 ClassCode				{ get { return( this._ClassCode ^ (Int32)0x7D7D7D7D ); } set { this._ClassCode = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>連勝倍率</summary>
		// Win streak ratio.
		public Int32 ChainRate				{ get { return( this._ChainRate ^ (Int32)0x7D7D7D7D ); } set { this._ChainRate = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>獲得ポイント</summary>
		// Points earned.
		public Int32 GainPoint				{ get { return( this._GainPoint ^ (Int32)0x7D7D7D7D ); } set { this._GainPoint = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>累計獲得ポイント</summary>
		// Points earned on accumulation.
		public Int32 TotalGainPoint			{ get { return( this._TotalGainPoint ^ (Int32)0x7D7D7D7D ); } set { this._TotalGainPoint = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>加算ポイントリスト</summary>
		// Point up list.
		public RocColosseumPoint[] PointList	{ get; protected set; }
		/// <summary>順位</summary>
		// Ranking.
		public Int32 Rank					{ get { return( this._Rank ^ (Int32)0x7D7D7D7D ); } set { this._Rank = value ^ (Int32)0x7D7D7D7D; } }

		/// <summary>オブジェクトから値を取得</summary>
		// Obtain the value from "obj".
		public void Parse( object[] obj )
		{
			// Six elements by fixed index. The point breakdown list sits at 4, between
			// TotalGainPoint and Rank, so Rank is read only after the list has been parsed.
			this.ClassCode				  = Convert.ToInt32( obj[0] );
			// ChainRate is stored as an Int32 exactly as sent; no scaling of the rate is applied
			// here.
			this.ChainRate				  = Convert.ToInt32( obj[1] );
			this.GainPoint				  = Convert.ToInt32( obj[2] );
			// GainPoint and TotalGainPoint are read independently; nothing here checks that the
			// total includes the gained points or that PointList adds up to GainPoint.
			this.TotalGainPoint			  = Convert.ToInt32( obj[3] );
			this.PointList				  = MsgPackHelper.ParseArrayList<RocColosseumPoint>( obj[4] as object[] );
			this.Rank					  = Convert.ToInt32( obj[5] );
		}
	}
}
