/*
 * Shared enums and constants for the card merge screens: the top-level mode, the selection,
 * confirm and result sub-modes, the merge-or-succession type, selection and level caps, and the
 * level and coin requirements for succession. Two static helpers turn a CardSort order or
 * attribute filter into a localization key and return the localized text.
 */
using System;
using ZALDENEX.Net;
using UnityEngine;

public class ZombieMergeDefine {
	public enum EMode {
		eMerge,  // 院内組合
		eDeck,  // デッキ編成
		eSell,  // 売却
		eGear,  // 装備
		eScrap,  // 吸収
		eZukan,  // 図鑑
		/// <summary>
		/// eMax equals the number of modes before it.
		/// </summary>
		eMax,
	}
	public enum ESubMode {
		eSelectMerge,         // ジャンボ母選択
		eSelectReDeath,       // 襲名母選択
		eSelectEmpower,       // 強化母選択
		eSelectSacrifice_Single,      // 生贄選択 Single
		eSelectSacrifice_Multi,       // 生贄選択 Multi
		eSelectSacrificeReDeath_Single,  // 生贄選択 Single
		eSelectSacrificeReDeath_Multi,  // 生贄選択 Multi
		eAbirityReset,       // アビ削除
		eMergeConfirm,       // 確認モード
		eReDeathConfirm,     // 確認モード
		eMergeResult,        // 演出モード
		eReturn,
		/// <summary>
		/// eMax equals the number of sub-modes before it, eReturn included.
		/// </summary>
		eMax,
	}
	public const int CARD_SELECT_MAX = 16; // 選択できるカードの最大数
	public const int CARD_SELECT_INVALID = -1; // 無効なカード数
	public const int CARD_ICON_MAX = 10; // カードアイコンの最大数
	public const int CARD_LEVEL_MAX_R5 = 60;    // Rare5カードのLvの上限値
	public const int CARD_LEVEL_MAX_R4_UNDER = 55; // Rare4カード下のLvの上限値
	/// <summary>
	/// Static rather than const, so the animation duration can be changed at runtime.
	/// </summary>
	public static float DURATION_TIME = 1f; // アニメ更新用

	public const int CARD_LEVEL_TRANSFER_R4 = 5; // 襲名に必要なLv。レア４以下
	public const int CARD_LEVEL_TRANSFER_R5 = 10; // 襲名に必要なLv。レア５
	public const int COST_TRANSFER = 5000; // 襲名に必要なコイン
	public const string CARD_NUMBER_FORMAT = "00";
	/// <summary>
	/// Each sort order maps to its own TEX_PARAM_SORT_S key, numbered in case order; an order
	/// without a case passes the empty text to Localize.
	/// </summary>
	public static string SortParamName(CardSort.ESortOrder order) {
		string text    = string.Empty;

		switch (order) {
			case CardSort.ESortOrder.eRare_Hi: text = "TEX_PARAM_SORT_S_00"; break;
			case CardSort.ESortOrder.eRare_Low: text = "TEX_PARAM_SORT_S_01"; break;
			case CardSort.ESortOrder.eGet_New: text = "TEX_PARAM_SORT_S_02"; break;
			case CardSort.ESortOrder.eGet_Old: text = "TEX_PARAM_SORT_S_03"; break;
			case CardSort.ESortOrder.eLevel_Hi: text = "TEX_PARAM_SORT_S_04"; break;
			case CardSort.ESortOrder.eLevel_Low: text = "TEX_PARAM_SORT_S_05"; break;
			case CardSort.ESortOrder.eHp_Hi: text = "TEX_PARAM_SORT_S_06"; break;
			case CardSort.ESortOrder.eHp_Low: text = "TEX_PARAM_SORT_S_07"; break;
			case CardSort.ESortOrder.eAtk_Hi: text = "TEX_PARAM_SORT_S_08"; break;
			case CardSort.ESortOrder.eAtk_Low: text = "TEX_PARAM_SORT_S_09"; break;
			case CardSort.ESortOrder.eDef_Hi: text = "TEX_PARAM_SORT_S_10"; break;
			case CardSort.ESortOrder.eDef_Low: text = "TEX_PARAM_SORT_S_11"; break;
		}

		return Localization.Localize(text);
	}

	public static string SortAttrName(CardSort.ESortAttr attr) {
		// 表示用
		string text    = string.Empty;
		// Attribute keys are not numbered in enum order, so each new attribute needs its key added
		// explicitly.
		switch (attr) {
			case CardSort.ESortAttr.eAll:     text = "TEX_DEADMAN_SORT_AT_22"; break;
			case CardSort.ESortAttr.eFire:    text = "TEX_DEADMAN_SORT_AT_04"; break;
			case CardSort.ESortAttr.eWater:   text = "TEX_DEADMAN_SORT_AT_08"; break;
			case CardSort.ESortAttr.eSoil:    text = "TEX_DEADMAN_SORT_AT_16"; break;
			case CardSort.ESortAttr.eThunder: text = "TEX_DEADMAN_SORT_AT_14"; break;
			case CardSort.ESortAttr.eWind:    text = "TEX_DEADMAN_SORT_AT_12"; break;
			case CardSort.ESortAttr.ePoison:  text = "TEX_DEADMAN_SORT_AT_18"; break;
			case CardSort.ESortAttr.eUndead:  text = "TEX_DEADMAN_SORT_AT_06"; break;
			case CardSort.ESortAttr.eMachine: text = "TEX_DEADMAN_SORT_AT_10"; break;
			case CardSort.ESortAttr.eNaught:  text = "TEX_DEADMAN_SORT_AT_20"; break;
		}

		return Localization.Localize(text);
	}

	public const float FADE_IN_TIME = 1f;
	public const float FADE_OUT_TIME = 1f;

	/// <summary>
	/// eNone is the unset value ZombieMergeInfo starts with until Init sets eMerge.
	/// </summary>
	public enum EType {
		eNone = -1,
		eMerge,   // 素材追加
		eReDeath,   // 母カード変更
	}
}
