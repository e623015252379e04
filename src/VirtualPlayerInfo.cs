/*
 * Copies the enemy group ID and a skip flag out of one mission enemy master row.
 */
using ZALDENEX.Net;

/// <summary>
/// ミッションの敵グループを対戦相手(仮想プレイヤー)として見た情報
/// </summary>
public class VirtualPlayerInfo
{
	public int EnemyID { get; private set; }
	/// <summary>戦闘をスキップできるか(敵マスターの skip_disable が0)</summary>
	public bool isSkip { get; private set; }

	public VirtualPlayerInfo( Tm_mission_enemy_list tm )
	{
		EnemyID = tm.mission_enemy_id;
		isSkip = ( tm.skip_disable == 0 );
	}
}
