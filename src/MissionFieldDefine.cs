using UnityEngine;

/// <summary>
/// ミッションフィールド(3Dの通路ブロック)の定義
/// </summary>
public class MissionFieldDefine
{
	/// <summary>通路の見た目の種類数</summary>
	public const int PASSAGE_VAR_NUM = 3;

	/// <summary>ブロックの種類</summary>
	public enum EFieldType
	{
		ePassage,		// 通路
		eDoorL,			// 左扉
		eDoorR,			// 右扉
		eDoorL_Mk1,		// 左扉(WARNING)
		eDoorR_Mk1,		// 右扉(WARNING)
		eDoorL_Mk2,		// 左扉(DANGER)
		eDoorR_Mk2,		// 右扉(DANGER)
		eJunction,		// 分岐
		eGoal,			// 最終部屋
		eStairUp,		// 上り階段
		eStairDown,		// 下り階段
	}

	/// <summary>通路の見た目をランダムに選ぶ</summary>
	public static int GetPassageVar()
	{
		return Random.Range( 0, PASSAGE_VAR_NUM );
	}
}
