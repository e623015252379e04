/*
 * Holds one owned equipment item built from a server RocEquip and keeps two copies of the read and
 * favourite flags: the server's values and the device's changes. UpdateFrom refreshes the server
 * copy and, unless told to keep local edits, resets the device copy. IsRead and IsFavoriteDiff
 * report which items differ from the server. MixingReqInfo prices a level-up from the base item's
 * current level and the level-up master rows.
 */
using ZALDENEX.Net;

/// <summary>
/// 所持している強化アイテム(装備)1つ。既読とお気に入りは端末側で変えてから
/// まとめてサーバーへ送るので、サーバーの値とは別に持つ。
/// </summary>
public class EquipInfo
{
	/// <summary>合成(レベルアップ)にかかるコスト</summary>
	public class MixingCost
	{
		public int useKitId;	// 使うレベルアップキット(0 なら不要)
		public int useMoney;	// 必要GP
		public int mixingNum;	// レベルアップ回数
	}

	/// <summary>合成の依頼内容(ベースと素材の EquipIndex)</summary>
	public class MixingReqInfo
	{
		public MixingReqInfo( int baseIndex, int[] materialIndexes )
		{
			BaseIndex = baseIndex;
			MaterialIndexes = materialIndexes;
		}

		public int BaseIndex { get; private set; }
		public int[] MaterialIndexes { get; private set; }

		/// <summary>
		/// 素材1つにつき1レベル(最大レベルまで)上げるときのコスト。
		/// GP は上がる各レベルの need_gp の合計、キットは次のレベルのもの。
		/// </summary>
		public MixingCost GetCost()
		{
			MixingCost cost = new MixingCost();
			EquipInfo baseEquip = GameMng.Inst.PlayerInfo.Equip.GetEquipByIndex( BaseIndex );
			if( baseEquip == null || MaterialIndexes == null )
			{
				return cost;
			}

			// Example: 3 materials on an item at Level 8 with LevelMax 10 give mixingNum 2, so
			// levels 9 and 10 are priced; a base already at max gives 0 and an empty cost.
			cost.mixingNum = System.Math.Min( MaterialIndexes.Length, baseEquip.LevelMax - baseEquip.Level );
			for( int i = 1; i <= cost.mixingNum; ++i )
			{
				Tm_equip_levelup_list tm = ZALDENEXApp.SharedInstance.ParamManager.GetTmEquipLevelupList( baseEquip.Level + i );
				if( tm == null )
				{
					// A level with no master row adds no GP; if that level is the first one, the
					// kit stays 0.
					continue;
				}
				cost.useMoney += tm.need_gp;
				if( i == 1 )
				{
					cost.useKitId = tm.equip_levelup_kit_id;
				}
			}
			return cost;
		}
	}

	private bool m_ServerIsNew;
	private bool m_IsReadLocal;
	private bool m_ServerFavorite;

	public EquipInfo( RocEquip rocEquip )
	{
		// With isKeepLocal false, a new item starts with no local read mark and with the server's
		// favourite value.
		UpdateFrom( rocEquip, false );
	}

	public int EquipTemplateID { get; private set; }
	public int EquipIndex { get; private set; }
	public int Level { get; private set; }
	public int LevelMax { get; private set; }
	public ulong RegisterDate { get; private set; }

	public bool IsEquippedCard { get; private set; }
	/// <summary>装着しているカードの UniqueCardID(未装着は -1)</summary>
	public int EquippedCardIndex { get; private set; }

	public bool IsFavorite { get; private set; }

	/// <summary>新着(まだ見ていない)か</summary>
	public bool IsNew { get { return m_ServerIsNew && !m_IsReadLocal; } }

	public string Name { get { return LocalizeName.EquipName( EquipTemplateID ); } }

	/// <summary>合成素材専用の強化アイテムか</summary>
	public bool IsFusionSacrifice
	{
		get
		{
			Tm_equip_list tm = ZALDENEXApp.SharedInstance.ParamManager.GetTmEquipList( EquipTemplateID );
			return tm != null && tm.fusion_sacrifice_type > 0;
		}
	}

	/// <summary>
	/// "Lv" の表示文字列。withBracket なら括弧で囲む。
	/// </summary>
	public string GetLevelLocalizedText( bool withBracket )
	{
		string text = Localization.Localize( "EQUIP_LEVEL_TEXT", Level );
		return withBracket ? "(" + text + ")" : text;
	}

	/// <summary>端末で既読にする(サーバーへは ReqReading で送る)</summary>
	public void SetRead()
	{
		m_IsReadLocal = true;
	}

	/// <summary>端末で既読にしたがサーバーにはまだ新着のままか</summary>
	public bool IsRead()
	{
		return m_ServerIsNew && m_IsReadLocal;
	}

	/// <summary>お気に入りを端末で切り替える(サーバーへは ReqFavorite で送る)</summary>
	public void UpdateFavorite()
	{
		IsFavorite = !IsFavorite;
	}

	public bool IsFavoriteDiff()
	{
		return IsFavorite != m_ServerFavorite;
	}

	public void UpdateEquippedCard( bool isEquipped, int cardIndex )
	{
		IsEquippedCard = isEquipped;
		// The index becomes -1 when unequipped, whatever cardIndex was passed.
		EquippedCardIndex = isEquipped ? cardIndex : -1;
	}

	/// <summary>
	/// 装着状態を変え、サーバーから受け取った値としても扱う。
	/// </summary>
	public void ForceUpdateEquippedCardWithRoc( bool isEquipped, int cardIndex )
	{
		UpdateEquippedCard( isEquipped, cardIndex );
	}

	/// <summary>
	/// サーバーの値で更新する。isKeepLocal なら端末での既読・お気に入りの変更を残す。
	/// </summary>
	public void UpdateFrom( RocEquip rocEquip, bool isKeepLocal )
	{
		EquipTemplateID = rocEquip.EquipTemplateId;
		EquipIndex = rocEquip.EquipIndex;
		Level = rocEquip.Level;
		LevelMax = rocEquip.LevelMax;
		RegisterDate = rocEquip.RegisterDate;
		UpdateEquippedCard( rocEquip.IsEquippedCard > 0, rocEquip.IsEquippedCardIndex );

		m_ServerIsNew = rocEquip.IsNew > 0;
		m_ServerFavorite = rocEquip.Favorite > 0;
		// With isKeepLocal true, a local read mark survives and IsFavorite keeps the device
		// toggle, so IsFavoriteDiff still reports an unsent change against the new server value.
		if( !isKeepLocal )
		{
			m_IsReadLocal = false;
			IsFavorite = m_ServerFavorite;
		}
	}

	public EquipInfo Clone()
	{
		// All fields are value types or strings, so the copy's read and favourite state change
		// independently of this one.
		return (EquipInfo)MemberwiseClone();
	}
}
