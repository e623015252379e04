/// <summary>
/// バトル報酬1件. IsOver marks a reward that went past the holding limit (sent to the present box).
/// </summary>
public class BattleReward
{
	public BattleReward( ZALDENEX.Net.RocPresentEntry entry, bool isOver )
	{
		Type		= entry.Type;
		TemplateId	= entry.TemplateId;
		Value		= entry.Value;
		IsOver		= isOver;
	}

	public int Type { get; private set; }
	public int TemplateId { get; private set; }
	public int Value { get; private set; }
	public bool IsOver { get; private set; }
}
