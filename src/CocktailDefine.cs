/// <summary>
/// カクテル(ステータス上昇アイテム)の定義
/// </summary>
public class CocktailDefine
{
	/// <summary>上昇するステータス。値はアイテムマスターの type と同じ。</summary>
	public enum EStatus
	{
		eHP = 1,
		eMP = 2,
		eAtk = 3,
		eDef = 4,
		eSpd = 5,
		eInt = 6,
		eAbility = 7,
	}
}
