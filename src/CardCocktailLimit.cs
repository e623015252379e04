/// <summary>
/// カードにカクテルを使うときの上昇上限。上限はそのカードの最大レベル時の基本値。
/// </summary>
public class CardCocktailLimit
{
	/// <summary>
	/// The card is read on every call, so the rest amount follows its current bonuses.
	/// </summary>
	private CardInfo m_Card;

	public CardCocktailLimit( CardInfo card, CocktailInfo info )
	{
		m_Card = card;
		Info = info;
	}

	public CocktailInfo Info { get; private set; }

	/// <summary>これ以上上げられないか</summary>
	public bool isLimit { get { return GetRest( 0 ) <= 0; } }

	/// <summary>
	/// num 個使った後に残る上昇可能量(0未満にはしない)。
	/// 例: 上限 50、現在 +40、上昇値 5 で num 1 なら 5。
	/// </summary>
	public int GetRest( int num )
	{
		// Cap minus the current bonus minus what num more would add. GetRest(0) is the room left
		// now, which isLimit uses.
		int rest = GetLimit( m_Card, Info.Status ) - m_Card.GetExt( Info.Status ) - Info.RiseVal * num;
		return rest > 0 ? rest : 0;
	}

	/// <summary>
	/// 指定ステータスのカクテル上昇値の上限。アビリティやカードの基本情報が無いときは 0。
	/// </summary>
	public static int GetLimit( CardInfo card, CocktailDefine.EStatus status )
	{
		BaseCardData baseCard = card.BaseCard;
		if( baseCard == null )
		{
			return 0;
		}

		switch( status )
		{
		case CocktailDefine.EStatus.eHP:	return baseCard.MaxHP;
		case CocktailDefine.EStatus.eMP:	return baseCard.MaxMP;
		case CocktailDefine.EStatus.eAtk:	return baseCard.MaxAtk;
		case CocktailDefine.EStatus.eDef:	return baseCard.MaxDef;
		case CocktailDefine.EStatus.eSpd:	return baseCard.MaxSpd;
		case CocktailDefine.EStatus.eInt:	return baseCard.MaxInt;
		}
		// Statuses with no max stat, such as the ability entry, get 0, so isLimit is true for
		// them; CardInfo.IsRiseMax handles ability on its own.
		return 0;
	}
}
