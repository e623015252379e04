/*
 * Counts login days, invite bonuses and the highest collection count reported, and saves them with
 * the last counted day as a four-element array.
 */
using System;

namespace ZALDENEX
{
	/// <summary>
	/// 実績(ログイン日数・招待数・図鑑登録数)のローカルセーブ
	/// </summary>
	public class AchievementData : IMsgPackSerializable
	{
		// 最後にログインを数えた日(yyyyMMdd)
		private int m_LastLoginDate = 0;

		public AchievementData()
		{
		}

		/// <summary>ログイン日数(1日1回まで数える)</summary>
		public int LoginDays { get; private set; }

		/// <summary>招待ボーナスを受け取った回数</summary>
		public int InviteCount { get; private set; }

		/// <summary>これまでに報告した図鑑登録数の最大</summary>
		public int CollectionNum { get; private set; }

		/// <summary>
		/// ログインボーナス取得時に呼ぶ。同じ日の2回目以降は数えない。
		/// </summary>
		public void Update_Login_()
		{
			DateTime now = DateTime.Now;
			// Year*10000 + Month*100 + Day gives each calendar day its own int; only equality is
			// tested, so a clock set back to another day still counts a login.
			int today = now.Year * 10000 + now.Month * 100 + now.Day;
			if( today == m_LastLoginDate )
			{
				return;
			}

			m_LastLoginDate = today;
			LoginDays++;
		}

		/// <summary>
		/// 招待ボーナスのプレゼントを受け取ったときに呼ぶ。
		/// </summary>
		public void Update_Invite_()
		{
			InviteCount++;
		}

		/// <summary>
		/// 図鑑を開いたときに現在の登録数を記録する(減ることはない)。
		/// </summary>
		public void Report_Collection_()
		{
			PlayerCollectionInfo collection = GameMng.Inst.PlayerInfo.Collection;
			// A null collection, or a count not above the stored one, leaves the maximum
			// unchanged.
			if( collection != null && collection.CollectionNum > CollectionNum )
			{
				CollectionNum = collection.CollectionNum;
			}
		}

		public object[] Pack()
		{
			return new object[] { m_LastLoginDate, LoginDays, InviteCount, CollectionNum };
		}

		public void Unpack( object[] list )
		{
			// Null or fewer than four elements keeps every current value; the order must match
			// Pack.
			if( list == null || list.Length < 4 )
			{
				return;
			}

			// Convert.ToInt32 accepts whichever boxed numeric type the decoder produced.
			m_LastLoginDate = Convert.ToInt32( list[0] );
			LoginDays = Convert.ToInt32( list[1] );
			InviteCount = Convert.ToInt32( list[2] );
			CollectionNum = Convert.ToInt32( list[3] );
		}
	}
}
