/*
 * Holds an owned card's server state and derives its stats on read. Instances come from CreateCard
 * (from a server record, or as a bare level-1 card) or from Simulate, which clones a card to
 * preview another level or personality. UpdateFrom refreshes from the server and reloads master
 * data only when the template changes. Each stat getter looks up the rarity and personality rows
 * through ParamManager on every access, so no recalculation step is needed.
 */
using ZALDENEX.Net;

/// <summary>
/// 所持カード1枚の情報。ステータスはマスターの最小値(レベル1)から最大値(転生前の最大レベル)を
/// レベルで補間し、性格の補正(%)を掛けて、カクテルによる上昇値(Ext)を足したもの。
/// </summary>
public class CardInfo
{
	/// <summary>
	/// Private, so instances come only from CreateCard or Simulate.
	/// </summary>
	private CardInfo()
	{
	}

	public static CardInfo CreateCard( RocCard rocCard )
	{
		CardInfo info = new CardInfo();
		info.UpdateFrom( rocCard );
		return info;
	}

	/// <summary>
	/// 持ち主のいないレベル1のカード(交換で出す・求める1枚)。uniqueId は所持カードと重ならない負の番号。
	/// </summary>
	public static CardInfo CreateCard( int templateId, int uniqueId )
	{
		CardInfo info = new CardInfo();
		// BaseCard is null for an unknown template; the stat getters then use 0 for both min and
		// max.
		info.BaseCard = BaseCardData.GetBaseCard( templateId );
		info.UniqueCardID = uniqueId;
		info.Level = 1;
		info.CardAbility = new CardAbilityInfo();
		// With no server record, abilities are empty and there is no equipment, while LevelMax and
		// the bonuses stay 0.
		info.EquippedIndex = -1;
		return info;
	}

	/// <summary>
	/// レベルと性格だけを変えたときのカードを作る(元のカードは変えない)。
	/// </summary>
	public static CardInfo Simulate( CardInfo card, int level, int personality )
	{
		// A shallow copy: BaseCard and CardAbility are shared with the original, and only Level
		// and Personality differ.
		CardInfo simu = (CardInfo)card.MemberwiseClone();
		simu.Level = level;
		simu.Personality = personality;
		return simu;
	}

	/// <summary>
	/// 転生後の最大レベル(レア度ごと)。マスターに無ければ0。
	/// </summary>
	public static int GetLevelMaxAfterTransmigration( int templateId )
	{
		BaseCardData baseCard = BaseCardData.GetBaseCard( templateId );
		if( baseCard == null )
		{
			return 0;
		}
		// The rarity row is keyed by the rank's integer value.
		Tm_card_rarity_list rarity = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardRarityList( (int)baseCard.Rank );
		return rarity != null ? rarity.level_max_after : 0;
	}

	public BaseCardData BaseCard { get; private set; }

	/// <summary>サーバーが振るカード固有のID</summary>
	public int UniqueCardID { get; private set; }

	public int Level { get; private set; }
	public int LevelMax { get; private set; }
	public int Exp { get; private set; }
	public int Personality { get; private set; }
	public int ReincarnateCount { get; private set; }
	public int ReincarnatePoint { get; private set; }
	public ulong RegisterDate { get; private set; }

	public int ExtHP { get; private set; }
	public int ExtMP { get; private set; }
	public int ExtAtk { get; private set; }
	public int ExtDef { get; private set; }
	public int ExtSpd { get; private set; }
	public int ExtInt { get; private set; }

	public CardAbilityInfo CardAbility { get; private set; }

	/// <summary>強化アイテムを装備しているか</summary>
	public bool IsEquipped { get; private set; }

	/// <summary>装備している強化アイテムの EquipIndex(装備なしは -1)</summary>
	public int EquippedIndex { get; private set; }

	/// <summary>
	/// The bonus is added after the personality ratio, so it is never scaled. For example, 180 from
	/// the curve plus an ExtHP of 20 gives 200.
	/// </summary>
	public int HP	{ get { return CalcParam( BaseCard != null ? BaseCard.BaseHP : 0, BaseCard != null ? BaseCard.MaxHP : 0, PersonalityRatio( CocktailDefine.EStatus.eHP ) ) + ExtHP; } }
	public int MP	{ get { return CalcParam( BaseCard != null ? BaseCard.BaseMP : 0, BaseCard != null ? BaseCard.MaxMP : 0, PersonalityRatio( CocktailDefine.EStatus.eMP ) ) + ExtMP; } }
	public int Atk	{ get { return CalcParam( BaseCard != null ? BaseCard.BaseAtk : 0, BaseCard != null ? BaseCard.MaxAtk : 0, PersonalityRatio( CocktailDefine.EStatus.eAtk ) ) + ExtAtk; } }
	public int Def	{ get { return CalcParam( BaseCard != null ? BaseCard.BaseDef : 0, BaseCard != null ? BaseCard.MaxDef : 0, PersonalityRatio( CocktailDefine.EStatus.eDef ) ) + ExtDef; } }
	public int Spd	{ get { return CalcParam( BaseCard != null ? BaseCard.BaseSpd : 0, BaseCard != null ? BaseCard.MaxSpd : 0, PersonalityRatio( CocktailDefine.EStatus.eSpd ) ) + ExtSpd; } }
	public int Int	{ get { return CalcParam( BaseCard != null ? BaseCard.BaseInt : 0, BaseCard != null ? BaseCard.MaxInt : 0, PersonalityRatio( CocktailDefine.EStatus.eInt ) ) + ExtInt; } }

	/// <summary>
	/// 最大レベルに達していて、転生(リデス)できるカードか
	/// </summary>
	public bool isRedeathAble
	{
		// Compares against the server's LevelMax, not the rarity table.
		get { return BaseCard != null && !BaseCard.DisableReincarnate && Level >= LevelMax; }
	}

	/// <summary>
	/// カクテルによる上昇値が上限に達しているか。アビリティは入れ替えられるので上限にならない。
	/// </summary>
	public bool IsRiseMax( CocktailDefine.EStatus status )
	{
		if( status == CocktailDefine.EStatus.eAbility )
		{
			return false;
		}
		// The limit is reached when the bonus equals the card's max-level base stat for that
		// status.
		return GetExt( status ) >= CardCocktailLimit.GetLimit( this, status );
	}

	/// <summary>
	/// 指定ステータスのカクテル上昇値
	/// </summary>
	public int GetExt( CocktailDefine.EStatus status )
	{
		switch( status )
		{
		case CocktailDefine.EStatus.eHP:	return ExtHP;
		case CocktailDefine.EStatus.eMP:	return ExtMP;
		case CocktailDefine.EStatus.eAtk:	return ExtAtk;
		case CocktailDefine.EStatus.eDef:	return ExtDef;
		case CocktailDefine.EStatus.eSpd:	return ExtSpd;
		case CocktailDefine.EStatus.eInt:	return ExtInt;
		}
		return 0;
	}

	/// <summary>
	/// 指定の強化アイテムを装備していれば外す。
	/// </summary>
	public void PurgeEquip( EquipInfo equip )
	{
		// Clears only when the given item is the one this card holds; a null item or any other
		// item is ignored.
		if( equip == null || !IsEquipped || EquippedIndex != equip.EquipIndex )
		{
			return;
		}
		IsEquipped = false;
		EquippedIndex = -1;
	}

	public void UpdateFrom( RocCard rocCard )
	{
		// Keeps the existing BaseCard when the template is unchanged; a record for another
		// template replaces it.
		if( BaseCard == null || BaseCard.TemplateID != rocCard.Id )
		{
			BaseCard = BaseCardData.GetBaseCard( rocCard.Id );
		}
		UniqueCardID = rocCard.Index;
		Level = rocCard.Level;
		LevelMax = rocCard.LevelMax;
		Exp = rocCard.Exp;
		Personality = rocCard.Personality;
		ReincarnateCount = rocCard.ReincarnateCount;
		ReincarnatePoint = rocCard.ReincarnatePoint;
		RegisterDate = rocCard.RegisterDate;
		ExtHP = rocCard.ExtHp;
		ExtMP = rocCard.ExtMp;
		ExtAtk = rocCard.ExtAtk;
		ExtDef = rocCard.ExtDef;
		ExtSpd = rocCard.ExtSpd;
		ExtInt = rocCard.ExtInt;
		// Rebuilt on each update, and CardAbilityInfo drops zero or negative slots.
		CardAbility = new CardAbilityInfo( rocCard.Ability0, rocCard.Ability1, rocCard.Ability2 );
		IsEquipped = rocCard.IsEquipped0 > 0;
		// The index is ignored unless the equip flag is positive, which keeps -1 for no equipment.
		EquippedIndex = IsEquipped ? rocCard.IsEquipped0Index : -1;
	}

	// 性格によるステータス補正(%)。性格がマスターに無ければ補正なし。
	private int PersonalityRatio( CocktailDefine.EStatus status )
	{
		Tm_card_personality_list tm = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardPersonalityList( Personality );
		if( tm == null )
		{
			// 100 leaves the value unchanged in CalcParam's percentage step.
			return 100;
		}
		switch( status )
		{
		case CocktailDefine.EStatus.eHP:	return tm.ratio_hp;
		case CocktailDefine.EStatus.eMP:	return tm.ratio_mp;
		case CocktailDefine.EStatus.eAtk:	return tm.ratio_atk;
		case CocktailDefine.EStatus.eDef:	return tm.ratio_def;
		case CocktailDefine.EStatus.eSpd:	return tm.ratio_spd;
		case CocktailDefine.EStatus.eInt:	return tm.ratio_int;
		}
		return 100;
	}

	// レベル1で min、転生前の最大レベルで max になる直線上の値に性格補正を掛ける(切り捨て)。
	// 例: min 100, max 300, 最大レベル 51, レベル 26, 補正 90% → 200 * 0.9 = 180
	private int CalcParam( int min, int max, int ratio )
	{
		// Without a rarity row, levelMax stays 1, so the stat is max times the ratio at any level.
		int levelMax = 1;
		if( BaseCard != null )
		{
			Tm_card_rarity_list rarity = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardRarityList( (int)BaseCard.Rank );
			if( rarity != null )
			{
				levelMax = rarity.level_max_before;
			}
		}

		int value = max;
		if( levelMax > 1 )
		{
			// Widened to long so (max - min) * (Level - 1) cannot overflow int, and the division
			// truncates. For example, 200 * 25 / 50 = 100, so level 26 gives 200.
			value = min + (int)( (long)( max - min ) * ( Level - 1 ) / ( levelMax - 1 ) );
		}
		// The cast truncates after the percentage. For example, 199 at 90% is 179.1 and becomes
		// 179.
		return (int)( value * ratio * 0.01 );
	}
}
