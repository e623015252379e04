/*
 * Holds one player's status unpacked from a positional object array. Parse reads each slot by
 * fixed index, converting numbers with Convert.ToInt32 and the name and online ID from UTF-8 byte
 * arrays. Each int value is kept XORed with XOR_BIT32 in a private backing field and unmasked
 * again in the getter, so the raw field never holds the plain number. The string properties are
 * stored as they are. Parse needs an array of at least 20 elements, and it must run before the
 * getters return meaningful values.
 */
using System;
using System.Text;

namespace ZALDENEX.Net
{
	/// <summary>
	/// プレイヤーステータス.
	/// </summary>
	public class RocPlayerStatus : IMsgPack
	{
		//暗号化キー
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		/// <summary>
		/// Key for every int property here. The (int) cast in each accessor keeps the same 32 bits.
		/// Because XOR is its own inverse, setting v stores v ^ key, and reading gives (v ^ key) ^
		/// key = v.
		/// </summary>
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;
		
		/// <summary>
		/// Backing fields start at 0, so a getter read before its setter returns the key itself,
		/// not 0.
		/// </summary>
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

		private int _PlayerId;
		/// <summary>
		/// エリア内ID.
		/// </summary>
		public int PlayerId
		{
			get
			{
				return _PlayerId ^ (int)XOR_BIT32;
			}
			set
			{
				_PlayerId = value ^ (int)XOR_BIT32;
			}
		}

		/// <summary>
		/// Stored unmasked, unlike the int properties; only Parse or a subclass can set it.
		/// </summary>
		public string PlayerName { get; protected set; }

		private int _PlayerIcon;
		/// <summary>
		/// プレイヤーアイコン.
		/// </summary>
		public int PlayerIcon
		{
			get
			{
				return _PlayerIcon ^ (int)XOR_BIT32;
			}
			set
			{
				_PlayerIcon = value ^ (int)XOR_BIT32;
			}
		}

		private int _IsColosseumLegend;
		/// <summary>
		/// コロシアムのレジェンド挑戦権フラグ.
		/// </summary>
		public int IsColosseumLegend
		{
			get
			{
				return _IsColosseumLegend ^ (int)XOR_BIT32;
			}
			set
			{
				_IsColosseumLegend = value ^ (int)XOR_BIT32;
			}
		}

		public string OnlineId { get; protected set; }

		private int _Level;
		/// <summary>
		/// Level.
		/// </summary>
		public int Level
		{
			get
			{
				return _Level^(int)XOR_BIT32;
			}
			set
			{
				_Level=value^(int)XOR_BIT32;
			}
		}

		private int _Exp;
		/// <summary>
		/// Exp.
		/// </summary>
		public int Exp
		{
			get
			{
				return _Exp^(int)XOR_BIT32;
			}
			set
			{
				_Exp=value^(int)XOR_BIT32;
			}
		}

		private int _FameLevel;
		/// <summary>
		/// Fame Level.
		/// </summary>
		public int FameLevel
		{
			get
			{
				return _FameLevel^(int)XOR_BIT32;
			}
			set
			{
				_FameLevel=value^(int)XOR_BIT32;
			}
		}

		private int _FameExp;
		/// <summary>
		/// Fame Exp.
		/// </summary>
		public int FameExp
		{
			get
			{
				return _FameExp^(int)XOR_BIT32;
			}
			set
			{
				_FameExp=value^(int)XOR_BIT32;
			}
		}

		private int _MissionScenarioId;
		/// <summary>
		/// ミッションシナリオID.
		/// </summary>
		public int MissionScenarioId
		{
			get
			{
				return _MissionScenarioId ^ (int)XOR_BIT32;
			}
			set
			{
				_MissionScenarioId = value ^ (int)XOR_BIT32;
			}
		}

		private int _ColosseumRank;
		/// <summary>
		/// ColosseumRank through ColosseumTotalWinCount carry no summary; each uses the same XOR
		/// round trip as ClassCode.
		/// </summary>
		public int ColosseumRank
		{
			get
			{
				return _ColosseumRank ^ (int)XOR_BIT32;
			}
			set
			{
				_ColosseumRank = value ^ (int)XOR_BIT32;
			}
		}

		private int _ColosseumLeagueIndex;
		public int ColosseumLeagueIndex
		{
			get
			{
				return _ColosseumLeagueIndex ^ (int)XOR_BIT32;
			}
			set
			{
				_ColosseumLeagueIndex = value ^ (int)XOR_BIT32;
			}
		}

		private int _ColosseumTemplateId;
		public int ColosseumTemplateId
		{
			get
			{
				return _ColosseumTemplateId ^ (int)XOR_BIT32;
			}
			set
			{
				_ColosseumTemplateId = value ^ (int)XOR_BIT32;
			}
		}

		private int _ColosseumState;
		public int ColosseumState
		{
			get
			{
				return _ColosseumState ^ (int)XOR_BIT32;
			}
			set
			{
				_ColosseumState = value ^ (int)XOR_BIT32;
			}
		}

		/// <summary>
		/// The Prev values come from their own slots, obj[15] to obj[17], separate from the current
		/// values in obj[11] to obj[13]. Nothing here copies current values into previous ones.
		/// </summary>
		private int _ColosseumRankPrev;
		public int ColosseumRankPrev
		{
			get
			{
				return _ColosseumRankPrev ^ (int)XOR_BIT32;
			}
			set
			{
				_ColosseumRankPrev = value ^ (int)XOR_BIT32;
			}
		}

		private int _ColosseumLeagueIndexPrev;
		public int ColosseumLeagueIndexPrev
		{
			get
			{
				return _ColosseumLeagueIndexPrev ^ (int)XOR_BIT32;
			}
			set
			{
				_ColosseumLeagueIndexPrev = value ^ (int)XOR_BIT32;
			}
		}

		private int _ColosseumTemplateIdPrev;
		public int ColosseumTemplateIdPrev
		{
			get
			{
				return _ColosseumTemplateIdPrev ^ (int)XOR_BIT32;
			}
			set
			{
				_ColosseumTemplateIdPrev = value ^ (int)XOR_BIT32;
			}
		}

		private int _ColosseumTotalWinCount;
		public int ColosseumTotalWinCount
		{
			get
			{
				return _ColosseumTotalWinCount ^ (int)XOR_BIT32;
			}
			set
			{
				_ColosseumTotalWinCount = value ^ (int)XOR_BIT32;
			}
		}

		private int _ChatDisabled;
		/// <summary>
		/// コロシアムチャット発言禁止状態フラグ.
		/// </summary>
		public int ChatDisabled
		{
			get
			{
				return _ChatDisabled ^ (int)XOR_BIT32;
			}
			set
			{
				_ChatDisabled = value ^ (int)XOR_BIT32;
			}
		}

		/// <summary>
		/// Fields are assigned in slot order, so an array shorter than 20 elements throws
		/// IndexOutOfRangeException partway, with the earlier properties already set. A string slot
		/// that is not a byte array becomes null through as, and Encoding.UTF8.GetString then
		/// throws ArgumentNullException. A null numeric slot converts to 0.
		/// </summary>
		public void Parse( object[] obj )
		{
			//種類.
			ClassCode = Convert.ToInt32( obj[0] );

			//エリア内ID.
			PlayerId = Convert.ToInt32( obj[1] );

			//プレイヤー名.
			PlayerName = Encoding.UTF8.GetString( obj[2] as byte[] );

			//プレイヤーアイコン.
			PlayerIcon = Convert.ToInt32( obj[3] );

			//コロシアムのレジェンド挑戦権フラグ.
			IsColosseumLegend = Convert.ToInt32( obj[4] );

			//OnlineID.
			OnlineId=Encoding.UTF8.GetString(obj[5] as byte[]);

			//Level.
			Level = Convert.ToInt32( obj[6] );

			//Exp.
			Exp = Convert.ToInt32( obj[7] );

			//Fame Level.
			FameLevel = Convert.ToInt32( obj[8] );
			
			//Fame Exp.
			FameExp = Convert.ToInt32( obj[9] );

			//ミッションシナリオID.
			MissionScenarioId = Convert.ToInt32( obj[10] );

			//コロシアム.
			ColosseumRank = Convert.ToInt32( obj[11] );
			// Slots 12 to 18 hold the rest of the colosseum block, in the same order as the
			// property declarations.
			ColosseumLeagueIndex = Convert.ToInt32( obj[12] );
			ColosseumTemplateId = Convert.ToInt32( obj[13] );
			ColosseumState = Convert.ToInt32( obj[14] );
			ColosseumRankPrev = Convert.ToInt32( obj[15] );
			ColosseumLeagueIndexPrev = Convert.ToInt32( obj[16] );
			ColosseumTemplateIdPrev = Convert.ToInt32( obj[17] );
			ColosseumTotalWinCount = Convert.ToInt32( obj[18] );

			//コロシアムチャット発言禁止状態フラグ.
			ChatDisabled = Convert.ToInt32( obj[19] );
		}
	}
}
