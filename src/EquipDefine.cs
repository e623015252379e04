/// <summary>
/// 強化アイテム(装備)の定義
/// </summary>
public class EquipDefine
{
	/// <summary>一覧の絞り込み</summary>
	public enum EFilterType
	{
		eAll,
		eEquipped,		// 装備中
		eUnequipped,	// 未装備
		eFavorite,		// お気に入り
		eSacrifice,		// 合成素材専用
		eMax,
	}

	/// <summary>一覧の並び順</summary>
	public enum ESortType
	{
		eIdHi,
		eIdLow,
		eLvHi,
		eLvLow,
		eNew,
		eOld,
		eMax,
	}

	/// <summary>一覧の選択方法(eMax は選択なし)</summary>
	public enum ESelectedMode
	{
		eSingle,
		eMulti,
		eMax,
	}

	/// <summary>並び替えウィンドウのモード</summary>
	public enum ESortMode
	{
		eSort,
		eFilter,
	}

	/// <summary>アイコンの種類(eLogin はログインボーナス用の "_login" 付き)</summary>
	public enum ESpriteType
	{
		eIcon,
		eLogin,
	}
}
