/*
 * Pops up a sort-choice window. OpenParamator and OpenType clone their prefab, attach this
 * component and run Init. Init sets up each child ZMEUISortPanel, wires its selection to
 * DidSelect, disables the buttons and opens the popup through Dialog_DispAction. The buttons come
 * on when the open animation ends. Choosing a panel raises DidSelect with the panel's index and
 * sprite name, then Dispose starts the dialog close. When the close finishes, Destroy raises
 * DidClose, drops both handlers and destroys the object.
 */
using UnityEngine;
using System;

/// <summary>
/// ソートウィンドウ
/// </summary>
public class ZMEUISortWnd : MCView , System.IDisposable 
{
	#region メンバ変数

		// 直前のカーソル
		private PSP2CursorBase m_prevCursor;

	#endregion

		// 選択終了イベント
		public Action<ZMESendSortMessage> DidSelect;

	#region 定期処理
		/// <summary>
		/// ウィンドウを開く
		/// </summary>
		public static ZMEUISortWnd OpenParamator() {

			// プレハブ取得
			UnityEngine.Object prefab = MCSceneAssets.Load("Azito/CardSelect/UISortParamator");

			// 作成
			var go = UnityEngine.Object.Instantiate( prefab ) as GameObject;

			// コンポーネントアタッチ
			var wnd = go.AddComponent<ZMEUISortWnd>();
			wnd.Init();

			// 返す
			return wnd;
		}

		/// <summary>
		/// ウィンドウを開く
		/// </summary>
		public static ZMEUISortWnd OpenType() {
			
			// プレハブ取得
			UnityEngine.Object prefab = MCSceneAssets.Load("Azito/CardSelect/UISortType");
			
			// 作成
			var go = UnityEngine.Object.Instantiate(prefab) as GameObject;

			// コンポーネントアタッチ
			var wnd = go.AddComponent<ZMEUISortWnd>();
			wnd.Init();

			// 返す
			return wnd;
		}

		/// <summary>
		/// 閉じる
		/// </summary>
		private bool m_isClose;
		public void Dispose() {

			// The flag makes the close start only once, even if a selection and the close button
			// both fire.
			if( m_isClose ) { return; }
			m_isClose = true;

			foreach (UIButtonMessage button in Buttons.Values) {
				button.SetEnable(false);
			}
			
			Dialog_DispAction dialog = gameObject.GetComponent<Dialog_DispAction>();
			dialog.Close();
		}

		// クローズイベント
		public event System.Action DidClose;

		// 初期化
		// (アタッチ→開く　の間に行う - Start前)
		void Init() {

			// ボタンパラメータ取得
			InitInternalButton(false);

			// カーソル取得
			InitInternalPSP2Cursor();

			// ソートコンポーネントの辞書を開く
			ZMEUISortPanel[] comps = transform.GetComponentsInChildren<ZMEUISortPanel>();
			foreach(ZMEUISortPanel com in comps) {

				// 初期化
				com.Init();

				// デリゲートの作成
				SetDelegate(com);
			}

			// アニメ中はタッチを受けない
			foreach (UIButtonMessage button in Buttons.Values) {
				// Buttons stay off during the open animation; the dialog's DidOpen turns them back
				// on.
				button.SetEnable(false);
			}

			// ポップアップの管理
			Dialog_DispAction dialog = gameObject.AddComponent<Dialog_DispAction>();
			dialog.Init(transform.FindChild("Anchor/Panel/Popup_SortList").gameObject);

			// オープンイベント
			dialog.DidOpen = () => {
				foreach (UIButtonMessage button in Buttons.Values) {
					button.SetEnable(true);
				}
			};

			// クローズイベント
			dialog.DidClose = () => {
				// Destroy runs only after the dialog's close has finished.
				Destroy();
			};
			dialog.Open();
		}

		void Start() { }
		#endregion

	#region 社内処理
		/// <summary>
		/// 破棄
		/// </summary>
		private void Destroy() {

			// 終了時の処理
			if (DidClose != null) { DidClose(); }

			// クローズイベント
			DidClose = null;

			// 終了時のイベント処理
			DidSelect = null;

			// 破壊
			UnityEngine.Object.Destroy(this.gameObject);
		}

		/// <summary>
		/// デリゲートの作成
		/// </summary>
		private void SetDelegate(ZMEUISortPanel com) {
			com.DidSelect += (int index, string spriteName) => {
				if (DidSelect != null) {
					// The panel's index and sprite name are sent as a new message. The window then
					// closes whether or not anyone is listening.
					DidSelect(new ZMESendSortMessage(index, spriteName));
				}
				// ウィンドウを閉じる
				Dispose();
			};
			
		}
		
		#endregion

	#region ボタンコールバック

		// クローズボタン
		private void onClose() { Dispose(); }

		// アニメイン後に呼び出し
		private void DidOpen() {
			foreach (UIButtonMessage button in Buttons.Values) {
				button.SetEnable(true);
			}
		}

		// アニメエンド後に呼び出し
		private void DidCloseAnim() {
			// Runs the same teardown as the dialog's DidClose: raise DidClose, clear the handlers,
			// destroy the object.
			Destroy();
		}
	#endregion


}
