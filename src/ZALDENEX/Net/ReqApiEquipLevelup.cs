/*
 * Posts equip_index, levelup_kit_item_id, need_gp and exec_levelup_num as ints, plus the sacrifice
 * index array.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_EQUIP_LEVELUP</summary>
	public class ReqApiEquipLevelup : ReqApiBase
	{
		public int equip_index;
		public int levelup_kit_item_id;
		public int[] sacrifice_equip_index_list;
		public int need_gp;
		public int exec_levelup_num;
	}
}
