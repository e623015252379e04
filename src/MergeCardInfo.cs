/*
 * Wraps a CardInfo with its own copies of the level and stats, so previews can change them while
 * the card stays untouched. With a null card every copy stays zero, and the properties that read
 * the card need IsNoData to be false first. Rates, rewards and costs come from ParamManager tables
 * keyed by rank, special flag, level or template ID. AddExp sums each sacrifice's fusion exp
 * through GetExp and raises only the local level.
 */
using ZALDENEX.Net;

/// <summary>
/// 合成・襲名・強化・売却の画面で扱うカード1枚。元のカード(Card)は変えずに、
/// 選択状態(IsDelete)や強化後の見込みステータスをこちらに持つ。Card が null なら空データ。
/// </summary>
public class MergeCardInfo
{
	private CardInfo	m_Card;
	private int			m_Level;

	public MergeCardInfo( CardInfo card )
	{
		m_Card = card;
		if( card == null )
		{
			return;
		}
		// The level is copied so that AddExp can raise a preview level while Card.Level keeps its
		// value.
		m_Level	= card.Level;
		HP		= card.HP;
		MP		= card.MP;
		Atk		= card.Atk;
		Def		= card.Def;
		Spd		= card.Spd;
		Int		= card.Int;
		ExtHP	= card.ExtHP;
		ExtMP	= card.ExtMP;
		ExtAtk	= card.ExtAtk;
		ExtDef	= card.ExtDef;
		ExtSpd	= card.ExtSpd;
		ExtInt	= card.ExtInt;
	}

	public CardInfo Card		{ get { return m_Card; } }
	public bool IsNoData		{ get { return m_Card == null; } }
	// 素材(売却)として選ばれている
	public bool IsDelete		{ get; set; }

	public int HP	{ get; set; }
	public int MP	{ get; set; }
	public int Atk	{ get; set; }
	public int Def	{ get; set; }
	public int Spd	{ get; set; }
	public int Int	{ get; set; }
	public int ExtHP	{ get; set; }
	public int ExtMP	{ get; set; }
	public int ExtAtk	{ get; set; }
	public int ExtDef	{ get; set; }
	public int ExtSpd	{ get; set; }
	public int ExtInt	{ get; set; }

	public int UniqueCardID		{ get { return m_Card.UniqueCardID; } }
	public int BaseCardID		{ get { return m_Card.BaseCard.TemplateID; } }
	public string Name			{ get { return m_Card.BaseCard.Name; } }
	public GameDefine.EAttr Attr	{ get { return m_Card.BaseCard.Attr; } }
	public int Personality		{ get { return m_Card.Personality; } }
	public int ReincarnateCount	{ get { return m_Card.ReincarnateCount; } }
	public int Level			{ get { return m_Level; } }
	public int LevelMax			{ get { return m_Card.LevelMax; } }
	public bool IsLevelMax		{ get { return m_Level >= m_Card.LevelMax; } }
	// レア度(星の数 - 1)を合成計算用のランクとして扱う
	public CardDefine.ECalcRank Rank	{ get { return (CardDefine.ECalcRank)(int)m_Card.BaseCard.Rank; } }

	public bool IsDisableFusionBase	{ get { return Tm.disable_fusion_base != 0; } }
	// 襲名できるカード(最大レベル)
	public bool IsEnableRedeath		{ get { return m_Card.isRedeathAble; } }
	// 襲名ポイントをまだ貯められる
	public bool IsAddReDeathPoint	{ get { return m_Card.isRedeathAble && m_Card.ReincarnatePoint < MaxReincarnatePoint; } }

	// カクテルで上げられるステータスがすべて上限
	public bool isMaxEmpowered
	{
		get
		{
			// Walks every enum value from eHP to eInt in numeric order, so any status declared
			// between them is checked too.
			for( CocktailDefine.EStatus s = CocktailDefine.EStatus.eHP; s <= CocktailDefine.EStatus.eInt; s++ )
			{
				if( !m_Card.IsRiseMax( s ) )
				{
					return false;
				}
			}
			return true;
		}
	}

	// 現在レベル内の経験値の割合(0～1)
	public float ExpRatio
	{
		get
		{
			if( IsLevelMax )
			{
				return 1f;
			}
			ParamManager pm = ZALDENEXApp.SharedInstance.ParamManager;
			Tm_card_levelup_list now = pm.GetTmCardLevelupList( m_Level );
			Tm_card_levelup_list next = pm.GetTmCardLevelupList( m_Level + 1 );
			// Missing table rows or a non-positive step give 0 rather than a division by zero.
			if( now == null || next == null || next.exp <= 0 )
			{
				return 0f;
			}
			// For example, with now.total_exp 100, next.exp 50 and card exp 125, the ratio is
			// 25/50 = 0.5. This reads the card's stored exp against the local level.
			return UnityEngine.Mathf.Clamp01( (float)( m_Card.Exp - now.total_exp ) / next.exp );
		}
	}

	// 売却額(レア度ごと)
	public int SellRankMoney
	{
		get
		{
			Tm_card_rarity_list rarity = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardRarityList( (int)m_Card.BaseCard.Rank );
			// A missing rarity row gives 0.
			return rarity != null ? rarity.sell_value : 0;
		}
	}

	// 襲名に必要なポイント・費用の上限(レア度と特別ごと)
	public int MaxReincarnatePoint	{ get { Tm_reincarnate_levelup_list t = RedeathRate; return t != null ? t.point : 0; } }
	public int ReDeathMaxMoney		{ get { Tm_reincarnate_levelup_list t = RedeathRate; return t != null ? t.gp : 0; } }

	public float ReincarnatePointRatio
	{
		get
		{
			int max = MaxReincarnatePoint;
			// A zero maximum gives 0 instead of dividing.
			return max > 0 ? UnityEngine.Mathf.Clamp01( (float)m_Card.ReincarnatePoint / max ) : 0f;
		}
	}

	// 素材1枚で得られる襲名ポイント
	public int GetReDeathPoint( MergeCardInfo sacrifice )
	{
		BaseCardData b = sacrifice.Card.BaseCard;
		return ZALDENEXApp.SharedInstance.ParamManager.GetRedeathPoint( (int)m_Card.BaseCard.Rank, (int)m_Card.BaseCard.Special, (int)b.Rank, (int)b.Special );
	}

	// 素材1枚の襲名費用
	public int GetReDeathMoney( MergeCardInfo sacrifice )
	{
		BaseCardData b = sacrifice.Card.BaseCard;
		return ZALDENEXApp.SharedInstance.ParamManager.GetRedeathCost( (int)m_Card.BaseCard.Rank, (int)m_Card.BaseCard.Special, (int)b.Rank, (int)b.Special );
	}

	// 残りのポイントを貯めるのにかかる費用(上限額のうち未達成分)
	public int GetReDeathRestMoney()
	{
		int max = MaxReincarnatePoint;
		if( max <= 0 )
		{
			return 0;
		}
		int rest = UnityEngine.Mathf.Max( 0, max - m_Card.ReincarnatePoint );
		// For example, with max 100, a point of 40 and max money 5000, rest is 60 and the cost is
		// 5000*60/100 = 3000. The long cast keeps the product from overflowing int.
		return (int)( (long)ReDeathMaxMoney * rest / max );
	}

	/// <summary>
	/// 素材(mate)を母(baseCard)に合成したときの経験値。同じカードなら samecard、同じ属性なら
	/// sameattr、それ以外は someattr(素材のレア度の値)に、素材カード固有の加算経験値を足す。
	/// </summary>
	public static int GetExp( MergeCardInfo baseCard, MergeCardInfo mate )
	{
		BaseCardData m = mate.Card.BaseCard;
		Tm_card_rarity_list rarity = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardRarityList( (int)m.Rank );
		// Only one bonus is added: a matching template is checked first, then a matching
		// attribute.
		int exp = mate.Tm.add_exp;
		if( rarity != null )
		{
			if( m.TemplateID == baseCard.BaseCardID )	exp += rarity.fusionexp_samecard;
			else if( m.Attr == baseCard.Attr )			exp += rarity.fusionexp_sameattr;
			else										exp += rarity.fusionexp_someattr;
		}
		return exp;
	}

	/// <summary>
	/// 素材(固有IDの一覧)の経験値を足した見込みレベルにする(最大レベルまで)。
	/// </summary>
	public void AddExp( int[] sacrificeList )
	{
		ParamManager pm = ZALDENEXApp.SharedInstance.ParamManager;
		// Starts from the card's stored exp. Sacrifice IDs that are not found add nothing.
		int exp = m_Card.Exp;
		for( int i = 0; i < sacrificeList.Length; ++i )
		{
			CardInfo mate = GameMng.Inst.PlayerInfo.Card.GetCardByID( sacrificeList[i] );
			if( mate != null )
			{
				exp += GetExp( this, new MergeCardInfo( mate ) );
			}
		}
		while( m_Level < LevelMax )
		{
			Tm_card_levelup_list next = pm.GetTmCardLevelupList( m_Level + 1 );
			// Compares against the cumulative exp of the next level. For example, with exp 350 and
			// a total of 400 for the next level, the level stays put. A missing row also stops the
			// climb.
			if( next == null || next.total_exp > exp )
			{
				break;
			}
			m_Level++;
		}
	}

	private Tm_card_list Tm	{ get { return ZALDENEXApp.SharedInstance.ParamManager.GetTmCardList( m_Card.BaseCard.TemplateID, false ); } }

	private Tm_reincarnate_levelup_list RedeathRate
	{
		// Keyed by this card's own rank and special flag; when no row is found, the callers above
		// turn that into 0.
		get { return ZALDENEXApp.SharedInstance.ParamManager.GetNeedRedeathCostRate( (int)m_Card.BaseCard.Rank, (int)m_Card.BaseCard.Special ); }
	}
}
