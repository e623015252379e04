/*
 * Tutorial kinds numbered from zero; eMax follows the last and equals their count, eleven.
 */
namespace ZALDENEX
{
	/// <summary>
	/// チュートリアルの種類
	/// </summary>
	public enum ETutorial
	{
		eCampaign = 0,
		eRedeath,
		eCardScrap,
		eCardScrapWithEquip,
		EquipGearMixing_First,
		EquipGearMixing_Second,
		EquipGearRemove,
		eCardEquip,
		eCardMergeWithEquip,
		eCardReDeathWithEquip,
		eCardSellWithEquip,
		eMax,
	}
}
