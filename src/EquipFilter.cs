/// <summary>
/// 強化アイテム一覧の絞り込み条件(EquipDefine.EFilterType ひとつ)。
/// </summary>
public class EquipFilter
{
	private EquipDefine.EFilterType m_Type;

	private EquipFilter( EquipDefine.EFilterType type )
	{
		m_Type = type;
	}

	public static EquipFilter Generate( EquipDefine.EFilterType type )
	{
		return new EquipFilter( type );
	}

	public bool IsMatch( EquipInfo info )
	{
		// eAll, eMax and any other value reach the final true, so they keep every item.
		switch( m_Type )
		{
		case EquipDefine.EFilterType.eEquipped:		return info.IsEquippedCard;
		case EquipDefine.EFilterType.eUnequipped:	return !info.IsEquippedCard;
		case EquipDefine.EFilterType.eFavorite:		return info.IsFavorite;
		// IsFusionSacrifice looks up the master table on every call, so this filter costs one
		// lookup per item.
		case EquipDefine.EFilterType.eSacrifice:	return info.IsFusionSacrifice;
		}
		return true;
	}
}
