using System;
using UnityEngine;

/// <summary>
/// ソートコール
/// </summary>
public class ZMEUISortPanel : MCView {

	#region メンバ変数

		//  選択用インデックス
		private int m_Index;
	#endregion

	#region プロパティ
		/// <summary>
		/// 選択イベント
		/// </summary>
		public event System.Action<int, string> DidSelect;

	#endregion

	#region 初期化
		/// <summary>
		/// 初期化
		/// </summary>
		public void Init() {

			// 画像リソース系の取得
			InitInternalSprite();

			// オブジェクト名をスプリットし、スライスバリュー取得
			string index = gameObject.name.Split('_')[0];
			m_Index = int.Parse(index);
		}
	#endregion

	#region ボタンコールバック
		/// <summary>
		/// 選択(Index返すだけ)
		/// </summary>
		private void onSelect() {
			if (DidSelect != null) {
				// The "_S" suffix names the selected-state sprite that is passed on as the sort
				// label.
				DidSelect(m_Index, Sprites["Sprite"].spriteName + "_S");
			}
		}
	#endregion

}
