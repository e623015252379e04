/*
 * Use entry in the recovery shop that shows how many medicine items the player holds; Init fills
 * the label at once and DispUpdate refreshes it.
 */
using UnityEngine;

public class UIRecoverShopItemUse : IRecoverShopItem
{
	public void Init()
	{
		base.InitInternalLabel(false);
		this.DispUpdate();
	}

	public override void DispUpdate()
	{
		// Logs a warning and shows 0 when Medicine is null (none held).
		if (GameMng.Inst.PlayerInfo.Value.Item.Medicine == null)
		{
			Debug.LogWarning("GameMng.Inst.PlayerInfo.Value.Item.Medicine == null");
			this.Labels["Label"].text = "0";
			return;
		}
		this.Labels["Label"].text = GameMng.Inst.PlayerInfo.Value.Item.Medicine.Item_Count.ToString();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
