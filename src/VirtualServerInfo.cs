/*
 * Builds VirtualPlayerInfo objects lazily from the mission enemy master, then caches each by ID so
 * later lookups return the same object.
 */
using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// ミッションの敵(仮想プレイヤー)の情報。敵マスターから作り、IDごとに持っておく。
/// </summary>
public class VirtualServerInfo
{
	private Dictionary<int, VirtualPlayerInfo> m_Enemies = new Dictionary<int, VirtualPlayerInfo>();

	/// <summary>敵グループIDの仮想プレイヤー(マスターに無ければ null)</summary>
	public VirtualPlayerInfo GetVirtualEnemyInfo( int id )
	{
		VirtualPlayerInfo info;
		if( !m_Enemies.TryGetValue( id, out info ) )
		{
			Tm_mission_enemy_list tm = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionEnemy( id );
			// A missing ID is not cached, so every later call asks the master again.
			if( tm == null )
			{
				return null;
			}
			info = new VirtualPlayerInfo( tm );
			m_Enemies[id] = info;
		}
		return info;
	}
}
