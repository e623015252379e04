/*
 * Keeps only the first coin entry and the first item entry of the bonus-event reply, or null when
 * a list is missing or empty. Every getter falls back to 0, null or inactive when its entry is
 * null. All remaining-time values come from GetLeftSec against the server clock, so results change
 * over time even without a new reply.
 */
using ZALDENEX.Net;

/// <summary>
/// コイン購入のボーナスイベント(おまけコインの残り回数と、購入額に応じたアイテム)。
/// 終了日時はサーバー時刻(UNIX秒)で比べる。
/// </summary>
public class PlayerCoinBonusEventInfo
{
	private RocCoinBonusEventCoin m_Coin;
	private RocCoinBonusEventItem m_Item;

	public void Init()
	{
		m_Coin = null;
		m_Item = null;
	}

	public void Dispose()
	{
		m_Coin = null;
		m_Item = null;
	}

	public void UpdateFrom( RocCoinBonusEvent roc )
	{
		m_Coin = ( roc.BonusEventCoin != null && roc.BonusEventCoin.Length > 0 ) ? roc.BonusEventCoin[0] : null;
		m_Item = ( roc.BonusEventItem != null && roc.BonusEventItem.Length > 0 ) ? roc.BonusEventItem[0] : null;
	}

	/// <summary>おまけコインのイベント中で、残り回数があるか</summary>
	public bool isBonusEventCoinActive
	{
		// The coin bonus needs both a positive remaining count and time left, while the item bonus
		// below checks time only.
		get { return m_Coin != null && m_Coin.RemainingNum > 0 && GetLeftSec( m_Coin.EndDatetime ) > 0; }
	}

	/// <summary>おまけコインの残り回数</summary>
	public int BonusEventCoinLeftCount { get { return m_Coin != null ? m_Coin.RemainingNum : 0; } }

	public bool isBonusEventItemActive
	{
		get { return m_Item != null && GetLeftSec( m_Item.EndDatetime ) > 0; }
	}

	public int BonusEventItemTemplateId		{ get { return m_Item != null ? m_Item.BonusItemEventTemplateId : 0; } }
	/// <summary>次にもらえるアイテムの bonus_index</summary>
	public int BonusEventItemNextIndex		{ get { return m_Item != null ? m_Item.NextIndex : 0; } }
	/// <summary>次のアイテムまでに必要な購入額</summary>
	public int BonusEventItemNextPurchase	{ get { return m_Item != null ? m_Item.NextPurchase : 0; } }
	public string BonusEventItemEventImgURL	{ get { return m_Item != null ? m_Item.CoinBonusImg : null; } }

	public int getCoinLeftHour()
	{
		// Integer division drops the partial hour, so 7199 seconds left gives 1.
		return m_Coin != null ? (int)( GetLeftSec( m_Coin.EndDatetime ) / 3600 ) : 0;
	}

	public int getItemLeftHour()
	{
		return m_Item != null ? (int)( GetLeftSec( m_Item.EndDatetime ) / 3600 ) : 0;
	}

	/// <summary>
	/// 残り時間を format に埋め込む({0} 時間, {1} 分, {2} 秒)。
	/// </summary>
	public string SetCoinTimeLimitText( string format )
	{
		return FormatLeft( format, m_Coin != null ? GetLeftSec( m_Coin.EndDatetime ) : 0 );
	}

	public string SetItemTimeLimitText( string format )
	{
		return FormatLeft( format, m_Item != null ? GetLeftSec( m_Item.EndDatetime ) : 0 );
	}

	private static string FormatLeft( string format, ulong leftSec )
	{
		// Example: 3725 seconds gives 1 hour, 2 minutes and 5 seconds. Hours are not wrapped, so
		// 90000 seconds gives 25 hours.
		return string.Format( format, leftSec / 3600, leftSec / 60 % 60, leftSec % 60 );
	}

	private static ulong GetLeftSec( ulong endDatetime )
	{
		ulong now = ZALDENEXNetManager.SharedInstance.ServerTime;
		// Unsigned values cannot go negative, so an end time that has already passed is clamped to
		// 0 instead of being subtracted.
		return endDatetime > now ? endDatetime - now : 0;
	}
}
