/*
 * Holds the player's currency and ticket values and owns the held items. Several replies overwrite
 * values directly, while mission step, present gain and card scrap replies pass their item lists
 * and value-change lists through here. Each change notice is routed by its Type to the items, to a
 * single value, or to the card info. Init must run first, because it creates the item holder that
 * those replies write to.
 */
using ZALDENEX.Net;

/// <summary>
/// プレイヤーの所持値(GP・コイン・チケット・今月の課金額)と所持アイテム。
/// 増減通知(RocValueInfo)の Type はプレゼント種別と同じ番号(GameDefine.EPresent)。
/// </summary>
public class PlayerValueInfo
{
	// 所持カード上限の増減通知(PlayerCardInfo が扱う)
	private const int VALUE_TYPE_MAX_CARD = 11;

	private PlayerItemInfo m_Item;
	private RocPlayerAsync m_RocPlayerAsync;

	public PlayerItemInfo Item { get { return m_Item; } }

	public int GP { get; private set; }
	public int Coin { get; private set; }
	/// <summary>ハントチケット(ノーマル)の枚数</summary>
	public int HuntTicket { get; private set; }
	public int ColosseumTicket { get; private set; }
	/// <summary>今月の課金額</summary>
	public int PurchaceMonth { get; private set; }

	public void Init()
	{
		m_Item = new PlayerItemInfo();
		m_RocPlayerAsync = null;
		GP = 0;
		Coin = 0;
		HuntTicket = 0;
		ColosseumTicket = 0;
		PurchaceMonth = 0;
	}

	public void Dispose()
	{
		if( m_Item != null )
		{
			m_Item.Clear();
			m_Item = null;
		}
		m_RocPlayerAsync = null;
	}

	public void UpdateFrom( RocPlayerSync roc )
	{
		GP = roc.Gp;
		Coin = roc.Coin;
		// Only the normal ticket count is stored, as HuntTicket.
		HuntTicket = roc.NormalTicketCount;
		ColosseumTicket = roc.ColosseumTicketCount;
	}

	public void UpdateFrom( RocPlayerAsync roc )
	{
		// The async reply object is kept so a later friend list reply can write cheer values into
		// it. The friend update does nothing until such a reply has arrived.
		m_RocPlayerAsync = roc;
		Coin = roc.Coin;
		PurchaceMonth = roc.PurchaseMonth;
	}

	/// <summary>
	/// フレンド一覧に付いてくる応援ポイントを、保持しているプレイヤー情報(非同期)へ反映する。
	/// </summary>
	public void UpdateFrom( RocFriendList roc )
	{
		if( roc == null || m_RocPlayerAsync == null )
		{
			return;
		}
		m_RocPlayerAsync.FriendCheerPoint = roc.FriendCheerPoint;
		m_RocPlayerAsync.FriendCheerCount = roc.FriendCheerCount;
	}

	public void UpdateFrom( RocCardFusion roc )
	{
		GP = roc.NowGp;
	}

	public void UpdateFrom( RocCardSell roc )
	{
		GP = roc.NewMoney;
	}

	public void UpdateFrom( RocEquipLevelup roc )
	{
		GP = roc.NowGp;
	}

	public void UpdateFrom( RocMissionStep roc )
	{
		// The item list is applied first and the value-change list second, with each change routed
		// by Type as below.
		m_Item.UpdateFrom( roc.ItemList );
		UpdateFrom( roc.ValueList );
	}

	public void UpdateFrom( RocPresentGain roc )
	{
		m_Item.UpdateFrom( roc.ItemList );
		UpdateFrom( roc.ValueList );
	}

	public void UpdateFrom( RocCardScrap roc )
	{
		m_Item.UpdateFrom( roc.ItemList );
		UpdateFrom( roc.ValueList );
	}

	/// <summary>
	/// 1件の増減通知。知らない Type は無視する。
	/// </summary>
	public void UpdateFrom( RocValueInfo info )
	{
		if( info == null )
		{
			return;
		}

		// Example: a notice with the money type and NowValue 1200 sets GP to 1200. For the value
		// cases, NowValue is the new amount, not a difference.
		switch( info.Type )
		{
		case (int)GameDefine.EPresent.eItem:			m_Item.UpdateFrom( info );		break;
		case (int)GameDefine.EPresent.eMoney:			GP = info.NowValue;				break;
		case (int)GameDefine.EPresent.eHuntTicketN:		HuntTicket = info.NowValue;		break;
		case (int)GameDefine.EPresent.eColosseumTicket:	ColosseumTicket = info.NowValue;	break;
		case (int)GameDefine.EPresent.eCoin:			Coin = info.NowValue;			break;
		// This type reaches the card info through the game manager's player info, not through
		// anything this class holds.
		case VALUE_TYPE_MAX_CARD:						GameMng.Inst.PlayerInfo.Card.UpdateFrom( info );	break;
		}
	}

	/// <summary>
	/// Null arrays are ignored. Entries go through the single-notice handler one at a time, and
	/// that handler skips null entries.
	/// </summary>
	private void UpdateFrom( RocValueInfo[] infos )
	{
		if( infos == null )
		{
			return;
		}
		foreach( RocValueInfo info in infos )
		{
			UpdateFrom( info );
		}
	}
}
