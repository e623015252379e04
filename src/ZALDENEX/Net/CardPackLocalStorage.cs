/*
 * Keeps the card packs on local storage in step with the server's list of packs and their
 * versions. Callers run CheckVersion, then DownloadVersionList, then CheckDownloadingNum, then
 * BootLoad, because each step uses state the one before it filled: the cached list in the shared
 * version database, then m_infoList, then the per-pack records in m_dataInfoDB. BootLoad sends one
 * request for each missing pack without waiting between them, and m_downloadCount counts the
 * responses still outstanding. The response that brings the count to zero writes the records to
 * disk and reports to the stored callback, where true means failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using MeldavelMC.Unity;
using MeldavelMC.Unity.IO;
using MeldavelMC.Unity.Net;
using ZALDENEX.IO;

namespace ZALDENEX.Net {
	/////////////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// カードパック
	/// </summary>
	public class CardPackLocalStorage : IDownloadingAssets {
		/////////////////////////////////
		// 以下定数
		private static readonly string NET_TAG = "CardPack";
		private static readonly VersionType VERTION_TYPE = VersionType.abundle_card;
		private static readonly FileType FILE_TYPE = FileType.asset;

		// 以下プロパティ
		public bool IsNeedDownload { get; private set; }

		// ローカルパス
		public static string LocalPathOfInfo { get { return ClientDefine.CardDirectoryPath; } }
		/// <summary>
		/// Joined with a slash, so the card data lives in a subdirectory of the info directory.
		/// </summary>
		public static string LocalPathOfCard { get { return ClientDefine.CardDirectoryPath + "/_2"; } }

		////////////////////////////////////////////////////////
		// 以下メンバ変数
		private PackDataInfoDB<CardPackDataInfo> m_dataInfoDB = new PackDataInfoDB<CardPackDataInfo>( CardPackLocalStorage.LocalPathOfInfo );
		private CardPackInfoList m_infoList = null;
		private int m_downloadCount = 0;
		private System.Action<bool> m_didEnd = null;
		/// <summary>
		/// Set when a downloaded pack fails to load or write; responses that arrive after that are
		/// ignored.
		/// </summary>
		private bool m_bError = false;

		////////////////////////////////////////////////////////
		// 以下メンバ関数
		// コンストラクト
		public CardPackLocalStorage() {
		}

		// 破棄
		public static void Dispose() {
			// ダウンロードの停止
			MCNetManager.SharedInstance.StopForTag( NET_TAG );
		}

		// ローカルファイルの削除
		public static void Clear() {
			// Removes the card subdirectory (the LocalPathOfCard path) before the info directory
			// that contains it.
			if ( ZALDENEX.IO.Directory.Exists( ClientDefine.CardDirectoryPath + "/_2" ) ) {
				ZALDENEX.IO.Directory.Delete( ClientDefine.CardDirectoryPath + "/_2", true, false );
			}
			if ( ZALDENEX.IO.Directory.Exists( CardPackLocalStorage.LocalPathOfInfo ) ) {
				ZALDENEX.IO.Directory.Delete( CardPackLocalStorage.LocalPathOfInfo, true, false );
			}
		}

		/////////////////////////////////
		// バージョンチェック
		public void CheckVersion( PackDataVersionListDB versionDB ) {
			CheckLocalDirectory();

			// 新しいバージョンがあるか調べる
			if ( !ZALDENEXApp.SharedInstance.VersionManager.IsVersionUp( CardPackLocalStorage.VERTION_TYPE ) ) return;

			// Dropping the cached list under this key makes the next DownloadVersionList fetch a
			// fresh one instead of reusing it.
			versionDB.Remove( ToString() );
		}

		// バージョンリストダウンロード
		public void DownloadVersionList( PackDataVersionListDB versionDB, System.Action<bool> didEnd ) {
			// Empties the in-memory pack records; CheckDownloadingNum reads them back from disk
			// with ReadFrom.
			m_dataInfoDB.Clear();

			// バージョンリストが存在する場合は更新する必要は無い
			if ( versionDB.Exists( ToString() ) ) {
				m_infoList = new CardPackInfoList();
				// Reuses the list cached by an earlier run, so no request is made and
				// didEnd(false) runs before this method returns.
				m_infoList.LoadFrom( versionDB.Get( ToString() ), false );
				didEnd( false );
				return;
			}

			// バージョンリストのダウンロード
			MCNetManager.SharedInstance.StartConnectGet( CardPackLocalStorage.NET_TAG, MeldavelMC.Unity.Net.MCDownloadDataType.Begin.GetNetPriority(), BaseURL + "0_v_v_0.dat", MeldavelMC.Unity.Net.MCDownloadDataType.Begin.ToString(), ( con ) => {
				// エラー判定
				if ( con.IsError ) {
					didEnd( true );
					return;
				}

				m_infoList = new CardPackInfoList();
				try {
					m_infoList.LoadFrom( con.WWW.bytes, true );
					// Caches the parsed list under this key, so later runs skip the download until
					// CheckVersion removes it.
					versionDB.Add( ToString(), m_infoList.ToBinary() );
				} catch ( Exception e ) {
					// Only an exact IOException counts as lack of storage; it sets the app error
					// state without calling didEnd. Any other exception, including IOException
					// subclasses, is reported through didEnd(true).
					if ( e.GetType() == typeof( IOException ) ) {
						ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
					} else {
						didEnd( true );
					}
					return;
				}

				didEnd( false );
			} );
		}

		/////////////////////////////////
		// 再ダウンロードが必要か調べる
		public void CheckDownloadingNum( DownloadingProgessData progressData ) {
			IsNeedDownload = false;

			// 管理情報読み込み
			m_dataInfoDB.ReadFrom();

			// 必要なデータの数を調べる
			int needDLNum = 0;
			// Needs m_infoList from a completed DownloadVersionList. A pack is counted once if it
			// has no record or if its recorded version differs from the list.
			foreach ( CardPackInfo info in m_infoList.Items ) {
				CardPackDataInfo dataInfo = m_dataInfoDB.Get( info.ID );
				if ( dataInfo == null ) {
					needDLNum++;
					continue;
				}

				// バージョンが違う
				if ( info.Version != dataInfo.Version ) {
					// 管理情報削除
					m_dataInfoDB.Remove( info.ID );

					// 事前に持ってるデータを削除
					dataInfo.DeletePackData( CardPackLocalStorage.LocalPathOfInfo, CardPackLocalStorage.LocalPathOfCard );

					// The stale record was removed above, so DownloadPackData finds no record for
					// this ID and fetches the pack again.
					needDLNum++;
					continue;
				}
			}
			// Adds this storage's count to the shared progress data; for example, 2 missing packs
			// and 1 outdated pack add 3.
			progressData.AddNeedDownlaodNum( needDLNum );
			IsNeedDownload = ( needDLNum > 0 );
		}

		/////////////////////////////////
		// ブートダウンロード開始
		public void BootLoad( DownloadingProgessData progressData, System.Action<bool> didEnd ) {
			// EndProc clears this callback after calling it, which also stops the request loop and
			// makes any later EndProc call do nothing.
			m_didEnd = didEnd;

			DownloadPackData( progressData );
		}

		/////////////////////////////////
		private string BaseURL { get {
			string url = string.Empty;
			// Builds the URL in three steps: the access base for card asset bundles, then the
			// localized part, then the runtime OS part. It is rebuilt on every read.
			url = ZALDENEXApp.SharedInstance.VersionManager.GetAccessURLBase( CardPackLocalStorage.VERTION_TYPE, CardPackLocalStorage.FILE_TYPE );
			url = ZALDENEXApp.SharedInstance.VersionManager.AddLocalize( url );
			url = ZALDENEXApp.SharedInstance.VersionManager.AddRuntimeOS( url, CardPackLocalStorage.VERTION_TYPE );

			return url;
		} }

		/////////////////////////////////
		private static void CheckLocalDirectory() {
			if ( !ZALDENEX.IO.Directory.Exists( CardPackLocalStorage.LocalPathOfInfo ) ) {
				ZALDENEX.IO.Directory.CreateDirectory( CardPackLocalStorage.LocalPathOfInfo );
			}
			if ( !ZALDENEX.IO.Directory.Exists( CardPackLocalStorage.LocalPathOfCard ) ) {
				ZALDENEX.IO.Directory.CreateDirectory( CardPackLocalStorage.LocalPathOfCard );
			}
		}

		/////////////////////////////////
		private void DownloadPackData( DownloadingProgessData progressData ) {
			m_bError = false;
			m_downloadCount = 0;

			// 必須データをダウンロードする
			foreach ( CardPackInfo info in m_infoList.Items ) {
				// Stops sending requests once EndProc has called and cleared the callback.
				if ( m_didEnd == null ) return;

				// ダウンロード済みのデータなら何もしない
				if ( m_dataInfoDB.Get( info.ID ) != null ) continue;

				// ダウンロード
				DownloadPackData( info, this.BaseURL, progressData );
			}

			// 全てのデータがダウンロード済み
			if ( m_downloadCount <= 0 ) {
				// Nothing was requested, so the callback gets success directly, without the pack
				// records being written or cleared.
				m_didEnd( false );
			}
		}

		private void DownloadPackData( CardPackInfo info, string baseURL, DownloadingProgessData progressData ) {
			// Counted before the request starts, so the count already covers this request when its
			// response arrives.
			m_downloadCount++;

			// バンドルのダウンロード
			MCNetManager.SharedInstance.StartConnectGet( CardPackLocalStorage.NET_TAG, MeldavelMC.Unity.Net.MCDownloadDataType.Begin.GetNetPriority(), baseURL + info.ID.ToString() + ".dat", MeldavelMC.Unity.Net.MCDownloadDataType.Begin.ToString(), ( con ) => {
				// エラー判定
				if ( con.IsError ) {
					// A network failure on any pack stops every request under this tag and ends
					// the run as a failure; EndProc still saves the records of packs already
					// written.
					MCNetManager.SharedInstance.StopForTag( CardPackLocalStorage.NET_TAG );
					EndProc( false );
					return;
				}

				// After a pack has failed to write, later successful responses are dropped without
				// decrementing m_downloadCount, so they cannot bring the count to zero.
				if ( m_bError ) return;

				DownloadPackData( con.WWW.bytes, progressData );
			} );
		}

		private void DownloadPackData( byte[] data, DownloadingProgessData progressData ) {
			CardPackData packData = new CardPackData();

			// データのロード
			try {
				packData.LoadFrom( data );
				packData.WriteTo( CardPackLocalStorage.LocalPathOfInfo, CardPackLocalStorage.LocalPathOfCard );
				m_dataInfoDB.Add( packData );
			} catch ( Exception e ) {
				MCNetManager.SharedInstance.StopForTag( CardPackLocalStorage.NET_TAG );
				m_bError = true;
				// Stops the remaining requests and sets the app error state; the stored callback
				// is not called from here. An exact IOException maps to lack of storage, anything
				// else to fatal.
				ZALDENEXApp.SharedInstance.SetError( (e.GetType() == typeof( IOException )) ? ZALDENEXApp.ErrorStateType.LackOfLocalStorage : ZALDENEXApp.ErrorStateType.Fatal );
				return;
			}

			// リストクリア
			packData.ABundleList.Clear();
			// Emptying the bundle list and dropping the reference lets the forced generation-2
			// collection below reclaim this pack's data.
			packData = null;

			// GC
			GC.Collect( 2 );

			// ダウンロードイベント
			progressData.AddDownloadEndNum( 1 );

			// カウンタを減らす
			if ( --m_downloadCount <= 0 ) {
				// Pre-decrement: with 3 packs requested the count goes 3, 2, 1, 0 as responses
				// finish, and the third response ends the run.
				this.EndProc( true );
			}
		}

		/////////////////////////////////
		private void EndProc( bool bSuccess ) {
			// Lets the end step run at most once; a call made after the callback was cleared does
			// nothing.
			if ( m_didEnd == null ) return;

			if ( !bSuccess ) {
				MCNetManager.SharedInstance.StopForTag( CardPackLocalStorage.NET_TAG );
			}

			// 管理情報書き出し
			try {
				// Saves the records of every pack added so far, on failure as well as on success.
				m_dataInfoDB.WriteTo();
			} catch ( Exception e ) {
				if ( e.GetType() == typeof( IOException ) ) {
					// Lack of storage goes to the app error state and returns before the callback
					// is called or cleared.
					ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
					return;
				} else {
					// Any other write error turns the run into a failure.
					bSuccess = false;
				}
			}
			m_dataInfoDB.Clear();
			// The callback's argument means error, so success is negated.
			m_didEnd.Invoke( !bSuccess );
			m_didEnd = null;
		}
	}
}
