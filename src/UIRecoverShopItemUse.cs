using UnityEngine;

/// <summary>
/// Entry that shows how much medicine the player holds.
/// </summary>
public class UIRecoverShopItemUse : IRecoverShopItem
{
	public void Init()
	{
		base.InitInternalLabel(false);
		this.DispUpdate();
	}

	public override void DispUpdate()
	{
		// Only logs a warning when Medicine is null; the next line still reads from it.
		if (GameMng.Inst.PlayerInfo.Value.Item.Medicine == null)
		{
			Debug.LogWarning("GameMng.Inst.PlayerInfo.Value.Item.Medicine == null");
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
