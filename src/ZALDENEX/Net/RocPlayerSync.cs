/*
 * Holds the local player's synced account state. Parse fills it positionally from a 25-element
 * unpacked array, and the partial part adds action-point math and update helpers. Every int
 * property and HealingHpDate keep their value XORed with a constant in the backing field and
 * unmask it on read; PlayerName is stored plain. DidChangeEvent is static, so one subscription
 * hears changes to any instance, and SendChangeEvent is where it is raised.
 */
using System;
using System.Text;
using IO = System.IO;

namespace ZALDENEX.Net
{
	public partial class RocPlayerSync : IMsgPack, ISendChangeEvent
	{
		//暗号化キー
		protected const byte XOR_BIT8 = 125;
		protected const ushort XOR_BIT16 = 32125;
		/// <summary>
		/// Key for the int properties. The (int) cast in each accessor keeps the same bits, so
		/// storing v keeps v ^ key and reading returns v.
		/// </summary>
		protected const uint XOR_BIT32 = 2105376125;
		protected const ulong XOR_BIT64 = 9042521604759584125;

		/// <summary>
		/// All backing fields start at 0, so before Parse every int getter returns the key rather
		/// than 0.
		/// </summary>
		private int _ClassCode;
		public int ClassCode
		{
			get
			{
				return _ClassCode^(int)XOR_BIT32;
			}
			set
			{
				_ClassCode=value^(int)XOR_BIT32;
			}
		}

		public string PlayerName { get; protected set; }

		private int _PlayerIcon;
		public int PlayerIcon
		{
			get
			{
				return _PlayerIcon^(int)XOR_BIT32;
			}
			set
			{
				_PlayerIcon=value^(int)XOR_BIT32;
			}
		}

		private int _TutorialCount;
		public int TutorialCount
		{
			get
			{
				return _TutorialCount^(int)XOR_BIT32;
			}
			set
			{
				_TutorialCount=value^(int)XOR_BIT32;
			}
		}

		private int _IsTutorialEnd;
		public int IsTutorialEnd
		{
			get
			{
				return _IsTutorialEnd^(int)XOR_BIT32;
			}
			set
			{
				_IsTutorialEnd=value^(int)XOR_BIT32;
			}
		}

		private int _Gp;
		public int Gp
		{
			get
			{
				return _Gp^(int)XOR_BIT32;
			}
			set
			{
				_Gp=value^(int)XOR_BIT32;
			}
		}

		private int _Level;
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

		/// <summary>
		/// NowHp and MaxHp feed the recovery math in the partial part. NowHp may exceed MaxHp,
		/// which ActionPointWithRecovery handles as a separate case.
		/// </summary>
		private int _NowHp;
		public int NowHp
		{
			get
			{
				return _NowHp^(int)XOR_BIT32;
			}
			set
			{
				_NowHp=value^(int)XOR_BIT32;
			}
		}

		private int _MaxHp;
		public int MaxHp
		{
			get
			{
				return _MaxHp^(int)XOR_BIT32;
			}
			set
			{
				_MaxHp=value^(int)XOR_BIT32;
			}
		}

		/// <summary>
		/// Base time for action-point recovery, masked with the 64-bit key. It is compared with
		/// ServerTime and subtracted from it, so the two must use the same time units.
		/// </summary>
		private ulong _HealingHpDate;
		public ulong HealingHpDate
		{
			get
			{
				return _HealingHpDate^XOR_BIT64;
			}
			set
			{
				_HealingHpDate=value^XOR_BIT64;
			}
		}

		private int _MaxCard;
		public int MaxCard
		{
			get
			{
				return _MaxCard^(int)XOR_BIT32;
			}
			set
			{
				_MaxCard=value^(int)XOR_BIT32;
			}
		}

		private int _NowCard;
		public int NowCard
		{
			get
			{
				return _NowCard^(int)XOR_BIT32;
			}
			set
			{
				_NowCard=value^(int)XOR_BIT32;
			}
		}

		private int _NowFriend;
		public int NowFriend
		{
			get
			{
				return _NowFriend^(int)XOR_BIT32;
			}
			set
			{
				_NowFriend=value^(int)XOR_BIT32;
			}
		}

		private int _MaxFriend;
		public int MaxFriend
		{
			get
			{
				return _MaxFriend^(int)XOR_BIT32;
			}
			set
			{
				_MaxFriend=value^(int)XOR_BIT32;
			}
		}

		private int _NormalTicketCount;
		public int NormalTicketCount
		{
			get
			{
				return _NormalTicketCount^(int)XOR_BIT32;
			}
			set
			{
				_NormalTicketCount=value^(int)XOR_BIT32;
			}
		}

		private int _SpecialTicketCount;
		public int SpecialTicketCount
		{
			get
			{
				return _SpecialTicketCount^(int)XOR_BIT32;
			}
			set
			{
				_SpecialTicketCount=value^(int)XOR_BIT32;
			}
		}

		private int _ColosseumTicketCount;
		public int ColosseumTicketCount
		{
			get
			{
				return _ColosseumTicketCount^(int)XOR_BIT32;
			}
			set
			{
				_ColosseumTicketCount=value^(int)XOR_BIT32;
			}
		}

		private int _UrHuntMissedCount;
		public int UrHuntMissedCount
		{
			get
			{
				return _UrHuntMissedCount^(int)XOR_BIT32;
			}
			set
			{
				_UrHuntMissedCount=value^(int)XOR_BIT32;
			}
		}
		private int _Coin;
		public int Coin
		{
			get
			{
				return _Coin^(int)XOR_BIT32;
			}
			set
			{
				_Coin=value^(int)XOR_BIT32;
			}
		}
		private int _Medal;
		public int Medal
		{
			get
			{
				return _Medal^(int)XOR_BIT32;
			}
			set
			{
				_Medal=value^(int)XOR_BIT32;
			}
		}
		private int _CoinPresented;
		public int CoinPresented
		{
			get
			{
				return _CoinPresented^(int)XOR_BIT32;
			}
			set
			{
				_CoinPresented=value^(int)XOR_BIT32;
			}
		}
		private int _CoinPurchased;
		public int CoinPurchased
		{
			get
			{
				return _CoinPurchased^(int)XOR_BIT32;
			}
			set
			{
				_CoinPurchased=value^(int)XOR_BIT32;
			}
		}
		
		/// <summary>
		/// Slots are read in declaration order, obj[0] to obj[24]. A shorter array throws
		/// IndexOutOfRangeException after the earlier properties are already set. Parse raises no
		/// change event.
		/// </summary>
		public void Parse( object[] obj )
		{
			ClassCode = Convert.ToInt32( obj[0] );

			// A slot that is not a byte array becomes null through as, and Encoding.UTF8.GetString
			// then throws ArgumentNullException.
			PlayerName = Encoding.UTF8.GetString( obj[1] as byte[] );

			PlayerIcon = Convert.ToInt32( obj[2] );

			TutorialCount = Convert.ToInt32( obj[3] );

			IsTutorialEnd = Convert.ToInt32( obj[4] );

			Gp = Convert.ToInt32( obj[5] );

			Level = Convert.ToInt32( obj[6] );

			Exp = Convert.ToInt32( obj[7] );

			FameLevel = Convert.ToInt32( obj[8] );
			
			FameExp = Convert.ToInt32( obj[9] );

			NowHp = Convert.ToInt32( obj[10] );

			MaxHp = Convert.ToInt32( obj[11] );

			// The only 64-bit slot; Convert.ToUInt64 throws OverflowException for a negative
			// number.
			HealingHpDate = Convert.ToUInt64( obj[12] );

			MaxCard = Convert.ToInt32( obj[13] );

			NowCard = Convert.ToInt32( obj[14] );

			NowFriend = Convert.ToInt32( obj[15] );

			MaxFriend = Convert.ToInt32( obj[16] );

			NormalTicketCount = Convert.ToInt32( obj[17] );

			SpecialTicketCount = Convert.ToInt32( obj[18] );

			ColosseumTicketCount = Convert.ToInt32( obj[19] );

			UrHuntMissedCount = Convert.ToInt32( obj[20] );

			Coin = Convert.ToInt32( obj[21] );

			Medal = Convert.ToInt32( obj[22] );

			CoinPresented = Convert.ToInt32( obj[23] );

			CoinPurchased = Convert.ToInt32( obj[24] );
		}

		/// <summary>
		/// Static, so subscribers are shared across all instances and stay attached until removed.
		/// </summary>
		public static event Action<RocPlayerSync> DidChangeEvent;

		public void SendChangeEvent()
		{
			// With no subscriber the event is null, so the call is skipped.
			if( DidChangeEvent != null ){
				DidChangeEvent( this );
			}
		}
	}
}
