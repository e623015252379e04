/*
 * At construction, copies each ability's slot index and name from a CardAbilityInfo into new
 * entries, so the list keeps the names as they were then. Final empties it.
 */
using System.Collections.Generic;

/// <summary>
/// 合成前の母カードのアビリティ一覧(枠番号と名前)。結果表示で変化を比べるために持つ。
/// </summary>
public class ZMRAbilityList
{
	private List<ZMRAbilityIdx> m_List = new List<ZMRAbilityIdx>();

	public ZMRAbilityList( CardAbilityInfo ability )
	{
		for( int i = 0; i < ability.GetAbilityNum(); ++i )
		{
			m_List.Add( new ZMRAbilityIdx( i, ability.GetAbility( i ).Name ) );
		}
	}

	public int Count	{ get { return m_List.Count; } }

	// 後始末
	public void Final()
	{
		m_List.Clear();
	}
}
