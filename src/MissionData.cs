/*
 * Saves two mission values as a two-element array, quest ID first and the returned-from-battle
 * flag second. Unpack reads them back in that order and changes neither value when the array is
 * null or has fewer than two entries.
 */
using System;

/// <summary>
/// ミッション進行のローカルセーブ。戦闘シーンへ移る前の状態を残し、戻ってきたときに読む。
/// </summary>
public class MissionData : IMsgPackSerializable
{
	/// <summary>戦闘中のクエストID(戦闘に入っていなければ0)</summary>
	public int BattleQuestID { get; set; }
	/// <summary>戦闘から戻ってきたか</summary>
	public bool IsReturnedBattle { get; set; }

	public object[] Pack()
	{
		return new object[] { BattleQuestID, IsReturnedBattle };
	}

	public void Unpack( object[] list )
	{
		if( list == null || list.Length < 2 )
		{
			return;
		}
		BattleQuestID = Convert.ToInt32( list[0] );
		IsReturnedBattle = Convert.ToBoolean( list[1] );
	}
}
