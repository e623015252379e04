/*
 * Keeps the positive IDs from its arguments in the order given. For example, slots (10, 0, 12)
 * become two abilities at indices 0 and 1.
 */
using System.Collections.Generic;

/// <summary>
/// カードが習得しているアビリティ(最大3つ)。0以下のIDは空きとして数えない。
/// </summary>
public class CardAbilityInfo
{
	private List<int> m_AbilityIds = new List<int>();

	public CardAbilityInfo( params int[] abilityIds )
	{
		foreach( int id in abilityIds )
		{
			if( id > 0 )
			{
				m_AbilityIds.Add( id );
			}
		}
	}

	public int GetAbilityNum()
	{
		return m_AbilityIds.Count;
	}

	/// <summary>
	/// 習得順で idx 番目のアビリティ。範囲外なら null。
	/// </summary>
	public AbilityInfo GetAbility( int idx )
	{
		if( idx < 0 || idx >= m_AbilityIds.Count )
		{
			return null;
		}
		// Each call builds a new AbilityInfo for the stored ID.
		return new AbilityInfo( m_AbilityIds[idx] );
	}

	public int[] GetAbilityTempIdAry()
	{
		return m_AbilityIds.ToArray();
	}
}
