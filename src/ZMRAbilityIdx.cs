/// <summary>
/// アビリティの枠番号と名前の組。習得時に選んだ枠(入れ替え先)と新しいアビリティ名を渡す。
/// </summary>
public class ZMRAbilityIdx
{
	public ZMRAbilityIdx( int abilityIdx, string abilityName )
	{
		AbilityIdx = abilityIdx;
		AbilityName = abilityName;
	}

	/// <summary>
	/// Slot number; ZMRAbilityList fills it from 0 upward, so it matches the index given to
	/// GetAbility.
	/// </summary>
	public int AbilityIdx		{ get; private set; }
	public string AbilityName	{ get; private set; }
}
