using System;

namespace ZALDENEX
{
	/// <summary>
	/// オプション設定(音量・文字送り速度・演出位置・スコープ操作)のローカルセーブ
	/// </summary>
	public class ConfigData : IMsgPackSerializable
	{
		public ConfigData()
		{
			Init();
		}

		/// <summary>BGM音量(0～1)</summary>
		public float BGMVol { get; set; }

		/// <summary>SE・ジングル音量(0～1)</summary>
		public float SEVol { get; set; }

		/// <summary>文字送り速度(0～99、100以上で一括表示)</summary>
		public int MsgSpd { get; set; }

		public GameDefine.EConfigPos Position { get; set; }

		public GameDefine.EConfigScope Scope { get; set; }

		/// <summary>
		/// MessagePackへPack化。Unpackと同じ順番。
		/// </summary>
		public object[] Pack()
		{
			return new object[] { BGMVol, SEVol, MsgSpd, (int)Position, (int)Scope };
		}

		/// <summary>
		/// Null or empty input keeps the current values; a shorter list keeps the values it does not hold.
		/// </summary>
		public void Unpack( object[] list )
		{
			if( list == null )
			{
				return;
			}

			if( list.Length > 0 ) BGMVol = Convert.ToSingle( list[0] );
			if( list.Length > 1 ) SEVol = Convert.ToSingle( list[1] );
			if( list.Length > 2 ) MsgSpd = Convert.ToInt32( list[2] );
			if( list.Length > 3 ) Position = (GameDefine.EConfigPos)Convert.ToInt32( list[3] );
			if( list.Length > 4 ) Scope = (GameDefine.EConfigScope)Convert.ToInt32( list[4] );
		}

		private void Init()
		{
			BGMVol = 1.0f;
			SEVol = 1.0f;
			MsgSpd = 50;
			Position = GameDefine.EConfigPos.eRight;
			Scope = GameDefine.EConfigScope.eNormal;
		}
	}
}
