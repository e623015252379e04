/// <summary>
/// アビリティの定義
/// </summary>
public class AbilityDefine
{
	/// <summary>アビリティで増減するステータス</summary>
	public enum EStatus
	{
		eAtk,
		eDef,
		eSpd,
		eInt,
	}
}
