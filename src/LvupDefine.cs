/// <summary>
/// プレイヤーレベルアップ演出の定義
/// </summary>
public class LvupDefine
{
	/// <summary>
	/// レベルアップ前後を比べるためのプレイヤー状態
	/// </summary>
	public class PlayerLvState
	{
		/// <summary>
		/// Holds a snapshot of the player's level, experience target, card cap and friend cap. All
		/// values are set once here and only read afterwards, so comparing the before and after
		/// instances shows what rose with the level-up.
		/// </summary>
		public PlayerLvState( int level, int nextTotalExp, int cardMax, int friendMax )
		{
			Level = level;
			NextTotalExp = nextTotalExp;
			CardMax = cardMax;
			FriendMax = friendMax;
		}

		public int Level { get; private set; }

		/// <summary>次のレベルに必要な合計経験値</summary>
		public int NextTotalExp { get; private set; }

		public int CardMax { get; private set; }

		public int FriendMax { get; private set; }
	}
}
