namespace BattleDefine
{
	/// <summary>
	/// A card as the battle shows it. Own cards name their equipment by the index in the player's
	/// equipment list, rival cards by the equipment template ID.
	/// </summary>
	public class BattleLogCard
	{
		public BattleLogCard( CardInfo card )
		{
			TemplateID		= card.BaseCard.TemplateID;
			Level			= card.Level;
			IsEquipped		= card.IsEquipped;
			EquippedIndex	= card.EquippedIndex;
		}

		public BattleLogCard( ZALDENEX.Net.RocColosseumRivalCard card )
		{
			TemplateID		= card.Id;
			Level			= card.Level;
			IsEquipped		= card.Equip0 != 0;
			EquippedIndex	= -1;
			EquipTempleteID	= card.Equip0;
		}

		public int TemplateID { get; private set; }
		public int Level { get; private set; }
		public bool IsEquipped { get; private set; }
		public int EquippedIndex { get; private set; }
		public int EquipTempleteID { get; private set; }
	}
}
