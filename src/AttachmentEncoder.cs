/*
 * A single pass over the attachments splits them into three arrays: card unique IDs, and item
 * template IDs with counts in step.
 */
using System.Collections.Generic;

/// <summary>
/// 添付物を送信用の配列にする。CardList はカード固有ID、ItemList はアイテムのテンプレートIDで、
/// ItemNumList はその個数(ItemList と同じ並び)。
/// </summary>
public class AttachmentEncoder
{
	public AttachmentEncoder( AttachmentInfo[] attachments )
	{
		List<int> cards = new List<int>();
		List<int> items = new List<int>();
		List<int> nums = new List<int>();
		foreach( AttachmentInfo info in attachments )
		{
			// An entry that is neither a card nor a cocktail is skipped.
			if( info.isCard )
			{
				cards.Add( info.Card.UniqueCardID );
			}
			else if( info.isCocktail )
			{
				// Items and counts are appended together, so index i of ItemList and ItemNumList
				// describe the same item.
				items.Add( info.TemplateId );
				nums.Add( info.Num );
			}
		}
		CardList = cards.ToArray();
		ItemList = items.ToArray();
		ItemNumList = nums.ToArray();
	}

	public int[] CardList { get; private set; }
	public int[] ItemList { get; private set; }
	public int[] ItemNumList { get; private set; }
}
