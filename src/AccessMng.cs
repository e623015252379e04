/*
 * The static requests chain server calls one after another, starting each only when the previous
 * one reported success; the first failure passes false to didEnd and ends the chain. The instance
 * only tracks ExtHp from present results and clears it when new async player data arrives.
 */
using System;
using ZALDENEX.Net;

/// <summary>
/// アクセス(フレンド・プレゼント・トレード)まわりのプレイヤーデータ同期。
/// ExtHp は直前に受け取ったプレゼントで増えた最大HP。
/// </summary>
public class AccessMng
{
	public int ExtHp { get; private set; }

	/// <summary>
	/// プレイヤーの情報(同期・非同期)を取り直す。didEnd には両方成功したかが渡る。
	/// </summary>
	public static void RequestSynchroPlayerData( Action<bool> didEnd )
	{
		ZALDENEXNetAPI.Send( NetCommand.REQ_API_PLAYER_GET_SYNC.ToRequest(), ( bool sync ) => {
			if( !sync )
			{
				didEnd( false );
				return;
			}
			// The async request's own result goes straight to didEnd, so true means both calls
			// succeeded.
			ZALDENEXNetAPI.Send( NetCommand.REQ_API_PLAYER_GET_ASYNC.ToRequest(), didEnd );
		} );
	}

	/// <summary>
	/// プレゼントを贈った後に、プレイヤー情報と手放したカード・アイテムの一覧を取り直す。
	/// </summary>
	public static void RequestSynchroAfterPresent( Action<bool> didEnd )
	{
		RequestSynchroPlayerData( ( bool player ) => {
			if( !player )
			{
				didEnd( false );
				return;
			}
			ZALDENEXNetAPI.Send( NetCommand.REQ_API_CARD_GET_LIST.ToRequest(), ( bool card ) => {
				if( !card )
				{
					didEnd( false );
					return;
				}
				ZALDENEXNetAPI.Send( NetCommand.REQ_API_ITEM_GET_LIST.ToRequest(), didEnd );
			} );
		} );
	}

	/// <summary>最新のプレイヤー情報が届いたら、増えたHPは反映済みなので 0 に戻す。</summary>
	public void UpdateFrom( RocPlayerAsync rocPlayerAsync )
	{
		// The received data itself is not read; only the extra HP is cleared.
		ExtHp = 0;
	}

	/// <summary>
	/// 受け取ったプレゼントに最大HPの増加が含まれていれば、その増加量を覚える。
	/// </summary>
	public void UpdateFrom( RocPresentGain rocPresentGain )
	{
		// Cleared first, so a gain with no HP list leaves ExtHp at 0.
		ExtHp = 0;
		if( rocPresentGain.HpList == null || rocPresentGain.HpList.Length == 0 )
		{
			return;
		}
		// The last HpList entry is taken as the new max: old max 100 and last MaxHp 120 give ExtHp
		// 20, while a max that is not larger gives 0.
		int newMax = rocPresentGain.HpList[rocPresentGain.HpList.Length - 1].MaxHp;
		int oldMax = GameMng.Inst.PlayerInfo.HPMax;
		ExtHp = newMax > oldMax ? newMax - oldMax : 0;
	}
}
