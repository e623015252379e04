/*
 * Keeps the attachment list: a card whose unique ID is already present is ignored, and cocktails
 * of one template share a single entry whose total is capped at Trade_ItemNumMax.
 * GetRestItemRegisterNum reports how many more of an item fit.
 */
using System.Collections.Generic;

/// <summary>
/// 添付物(AttachmentInfo)の一覧。カードは同じ1枚を二重に登録せず、カクテルは種類ごとにまとめて
/// 1種類 Trade_ItemNumMax 個まで登録できる。
/// </summary>
public class AttachmentMng
{
	/// <summary>1種類のアイテムを登録できる最大数</summary>
	public const int Trade_ItemNumMax = 99;

	private List<AttachmentInfo> m_List = new List<AttachmentInfo>();

	public void AddInfo( AttachmentInfo info )
	{
		if( info.isCard )
		{
			// A card already in the list is dropped silently, so adding it twice is harmless.
			if( m_List.Exists( i => i.isCard && i.Card.UniqueCardID == info.Card.UniqueCardID ) )
			{
				return;
			}
			m_List.Add( info );
			return;
		}
		// Example: with 90 registered, adding 20 gives num 9 and a total of 99; at 99, num is 0
		// and nothing is added.
		int num = System.Math.Min( info.Num, GetRestItemRegisterNum( info.TemplateId ) );
		if( num <= 0 )
		{
			return;
		}
		AttachmentInfo same = m_List.Find( i => i.isCocktail && i.TemplateId == info.TemplateId );
		if( same != null )
		{
			same.AddNum( num );
		}
		else
		{
			// A new entry holds the capped count, so the caller's object and its Num are left as
			// they were.
			m_List.Add( new AttachmentInfo( info.Cocktail, num ) );
		}
	}

	public void RemoveInfo( AttachmentInfo info )
	{
		m_List.Remove( info );
	}

	/// <summary>target の位置を card に差し替える(相手の希望に自分のカードを充てる)</summary>
	public void ReplaceCardInfo( AttachmentInfo target, CardInfo card )
	{
		int n = m_List.IndexOf( target );
		if( n != -1 )
		{
			// The replacement stays at the same index; a target not in the list changes nothing.
			m_List[n] = new AttachmentInfo( card );
		}
	}

	public AttachmentInfo[] GetInfoArray()
	{
		return m_List.ToArray();
	}

	/// <summary>登録済みのそのアイテムの個数</summary>
	public int GetItemNum( int templateId )
	{
		int num = 0;
		foreach( AttachmentInfo info in m_List )
		{
			if( info.isCocktail && info.TemplateId == templateId )
			{
				num += info.Num;
			}
		}
		return num;
	}

	/// <summary>そのアイテムをあと何個登録できるか</summary>
	public int GetRestItemRegisterNum( int templateId )
	{
		return System.Math.Max( 0, Trade_ItemNumMax - GetItemNum( templateId ) );
	}
}
