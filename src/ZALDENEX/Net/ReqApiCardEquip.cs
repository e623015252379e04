namespace ZALDENEX.Net
{
	/// <summary>REQ_API_CARD_EQUIP: puts the equipment on the card (equip_index -1 takes it off).</summary>
	public class ReqApiCardEquip : ReqApiBase
	{
		public int unique_card_id;
		public int equip_index;
	}
}
