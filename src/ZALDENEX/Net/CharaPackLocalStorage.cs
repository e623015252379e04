/*
 * Keeps the character packs on local storage in step with the server's list, using the same call
 * order as the other pack storages: CheckVersion, DownloadVersionList, CheckDownloadingNum, then
 * BootLoad. Here BootLoad runs a coroutine that downloads one pack at a time. It starts a request,
 * which sets m_isNowDownloading, then yields frames until the response handler clears that flag or
 * the run has ended. After the last pack the coroutine calls EndProc, which writes the pack
 * records and calls the stored callback with true on failure.
 */
using System;
using System.Collections;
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
	/// キャラパック
	/// </summary>
	public class CharaPackLocalStorage : IDownloadingAssets {
		/////////////////////////////////
		// 以下定数
		private static readonly string NET_TAG = "CharaPack";
		private static readonly VersionType VERTION_TYPE = VersionType.abundle_chara;
		private static readonly FileType FILE_TYPE = FileType.asset;

		// 以下プロパティ
		public bool IsNeedDownload { get; private set; }

		// ローカルパス
		public static string LocalPathOfInfo { get { return ClientDefine.CharaDirectoryPath; } }
		/// <summary>
		/// No separator before "_1", so this names a sibling of the info directory: a path "X"
		/// gives "X_1".
		/// </summary>
		public static string LocalPathOfChara { get { return ClientDefine.CharaDirectoryPath + "_1"; } }

		////////////////////////////////////////////////////////
		// 以下メンバ変数
		private PackDataInfoDB<CharaPackDataInfo> m_dataInfoDB = new PackDataInfoDB<CharaPackDataInfo>( CharaPackLocalStorage.LocalPathOfInfo );
		private CharaPackInfoList m_infoList = null;
		private int m_downloadCount = 0;
		private System.Action<bool> m_didEnd = null;
		/// <summary>
		/// Set when a pack fails to load or write; a response that arrives after that is ignored.
		/// </summary>
		private bool m_bError = false;
		/// <summary>
		/// Set when a request starts and cleared once its pack is written; the coroutine waits on
		/// it between packs.
		/// </summary>
		private bool m_isNowDownloading = false;

		////////////////////////////////////////////////////////
		// 以下メンバ関数
		// コンストラクト
		public CharaPackLocalStorage() {
		}

		// 破棄
		public static void Dispose() {
			// ダウンロードの停止
			MCNetManager.SharedInstance.StopForTag( NET_TAG );
		}

		// ローカルファイルの削除
		public static void Clear() {
			// Removes the sibling character directory and then the info directory.
			if ( ZALDENEX.IO.Directory.Exists( ClientDefine.CharaDirectoryPath + "_1" ) ) {
				ZALDENEX.IO.Directory.Delete( ClientDefine.CharaDirectoryPath + "_1", true, false );
			}
			if ( ZALDENEX.IO.Directory.Exists( CharaPackLocalStorage.LocalPathOfInfo ) ) {
				ZALDENEX.IO.Directory.Delete( CharaPackLocalStorage.LocalPathOfInfo, true, false );
			}
		}

		/////////////////////////////////
		// バージョンチェック
		public void CheckVersion( PackDataVersionListDB versionDB ) {
			CheckLocalDirectory();

			// 新しいバージョンがあるか調べる
			if ( !ZALDENEXApp.SharedInstance.VersionManager.IsVersionUp( CharaPackLocalStorage.VERTION_TYPE ) ) return;

			// Forces the next DownloadVersionList to request a fresh list.
			versionDB.Remove( ToString() );
		}

		// バージョンリストダウンロード
		public void DownloadVersionList( PackDataVersionListDB versionDB, System.Action<bool> didEnd ) {
			// Empties the in-memory records; CheckDownloadingNum reads them back from disk.
			m_dataInfoDB.Clear();

			// バージョンリストが存在する場合は更新する必要は無い
			if ( versionDB.Exists( ToString() ) ) {
				m_infoList = new CharaPackInfoList();
				m_infoList.LoadFrom( versionDB.Get( ToString() ), false );
				// Reuses the cached list, so didEnd(false) runs before this method returns.
				didEnd( false );
				return;
			}

			// バージョンリストのダウンロード
			MCNetManager.SharedInstance.StartConnectGet( CharaPackLocalStorage.NET_TAG, MeldavelMC.Unity.Net.MCDownloadDataType.Begin.GetNetPriority(), BaseURL + "0_v_v_0.dat", MeldavelMC.Unity.Net.MCDownloadDataType.Begin.ToString(), ( con ) => {
				// エラー判定
				if ( con.IsError ) {
					didEnd( true );
					return;
				}

				m_infoList = new CharaPackInfoList();
				try {
					m_infoList.LoadFrom( con.WWW.bytes, true );
					versionDB.Add( ToString(), m_infoList.ToBinary() );
				} catch ( Exception e ) {
					// An exact IOException sets the lack-of-storage state without calling didEnd;
					// other exceptions report failure through didEnd(true).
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
			foreach ( CharaPackInfo info in m_infoList.Items ) {
				CharaPackDataInfo dataInfo = m_dataInfoDB.Get( info.ID );
				if ( dataInfo == null ) {
					needDLNum++;
					continue;
				}

				// バージョンが違う
				if ( info.Version != dataInfo.Version ) {
					// 管理情報削除
					m_dataInfoDB.Remove( info.ID );

					// 事前に持ってるデータを削除
					dataInfo.DeletePackData( CharaPackLocalStorage.LocalPathOfInfo, CharaPackLocalStorage.LocalPathOfChara );

					// The outdated pack's record and files were removed above, so the download
					// step fetches it again.
					needDLNum++;
					continue;
				}
			}
			progressData.AddNeedDownlaodNum( needDLNum );
			// For example, 4 listed packs with 1 lacking a record and 1 at another version give 2
			// and set IsNeedDownload.
			IsNeedDownload = (needDLNum > 0);
		}

		/////////////////////////////////
		// ブートダウンロード開始
		public void BootLoad( DownloadingProgessData progressData, System.Action<bool> didEnd ) {
			// Set before the coroutine starts, because the coroutine checks it to decide whether
			// to go on.
			m_didEnd = didEnd;

			// ダウンロード開始
			MCCoroutineObject.ExecCoroutine( this.DownloadPackData( progressData ) );
		}

		/////////////////////////////////
		private string BaseURL { get {
			// The base to which each pack ID and ".dat" are appended.
			return ( ZALDENEXApp.SharedInstance.VersionManager.GetAccessURL( CharaPackLocalStorage.VERTION_TYPE, CharaPackLocalStorage.FILE_TYPE ) );
		} }

		/////////////////////////////////
		private static void CheckLocalDirectory() {
			if ( !ZALDENEX.IO.Directory.Exists( CharaPackLocalStorage.LocalPathOfInfo ) ) {
				ZALDENEX.IO.Directory.CreateDirectory( CharaPackLocalStorage.LocalPathOfInfo );
			}
			if ( !ZALDENEX.IO.Directory.Exists( CharaPackLocalStorage.LocalPathOfChara ) ) {
				ZALDENEX.IO.Directory.CreateDirectory( CharaPackLocalStorage.LocalPathOfChara );
			}
		}

		/////////////////////////////////
		private IEnumerator DownloadPackData( DownloadingProgessData progressData ) {
			m_bError = false;
			m_isNowDownloading = false;
			m_downloadCount = 0;

			// 必須データをダウンロードする
			foreach ( CharaPackInfo info in m_infoList.Items ) {
				// Stops once EndProc has called and cleared the callback, for example after a
				// network error on the previous pack.
				if ( m_didEnd == null ) yield break;

				// ダウンロード済みのデータなら何もしない
				if ( m_dataInfoDB.Get( info.ID ) != null ) continue;

				// ダウンロード
				DownloadPackData( info, this.BaseURL, progressData );
				// Waits frame by frame. After a network error the wait ends because EndProc clears
				// m_didEnd, not because the flag is cleared.
				while ( m_isNowDownloading && m_didEnd != null ) {	// ダウンロード完了待ち
					yield return null;
				}
				// Lets one more frame pass before the next pack is requested.
				yield return null;
			}
			// Also reached when every pack was already present, so the records are written in that
			// case too. After an earlier failure this call returns at once, because the callback
			// is already cleared.
			EndProc( true );
		}

		/////////////////////////////////
		private void DownloadPackData( CharaPackInfo info, string baseURL, DownloadingProgessData progressData ) {
			// Raised before the request starts, so the coroutine's wait loop sees it on its first
			// check.
			m_isNowDownloading = true;
			m_downloadCount++;

			// バンドルのダウンロード
			MCNetManager.SharedInstance.StartConnectGet( CharaPackLocalStorage.NET_TAG, MeldavelMC.Unity.Net.MCDownloadDataType.Begin.GetNetPriority(), baseURL + info.ID.ToString() + ".dat", MeldavelMC.Unity.Net.MCDownloadDataType.Begin.ToString(), ( con ) => {
				// エラー判定
				if ( con.IsError ) {
					MCNetManager.SharedInstance.StopForTag( CharaPackLocalStorage.NET_TAG );
					// Stops this tag's requests and ends the run as a failure; clearing the
					// callback then releases the coroutine from its wait.
					EndProc( false );
					return;
				}

				// Skips the response if a pack has already failed to write.
				if ( m_bError ) return;

				DownloadPackData( con.WWW.bytes, progressData );
			} );
		}

		private void DownloadPackData( byte[] data, DownloadingProgessData progressData ) {
			CharaPackData packData = new CharaPackData();

			// データのロード
			try {
				packData.LoadFrom( data );
				packData.WriteTo( CharaPackLocalStorage.LocalPathOfInfo, CharaPackLocalStorage.LocalPathOfChara  );
				m_dataInfoDB.Add( packData );
			} catch ( Exception e ) {
				m_bError = true;
				// An exact IOException maps to lack of storage, anything else to fatal.
				// m_isNowDownloading stays set and the callback is kept, so the coroutine stays in
				// its wait loop and only the app error state reports this failure.
				ZALDENEXApp.SharedInstance.SetError( (e.GetType() == typeof( IOException )) ? ZALDENEXApp.ErrorStateType.LackOfLocalStorage : ZALDENEXApp.ErrorStateType.Fatal );
				return;
			}

			// リストクリア
			packData = null;

			// GC
			Memory.GCCollect();

			// ダウンロードイベント
			progressData.AddDownloadEndNum( 1 );

			// カウンタを減らす
			m_downloadCount--;
			// Cleared last, so the coroutine moves on only after this pack has been written and
			// counted.
			m_isNowDownloading = false;
		}

		/////////////////////////////////
		private void EndProc( bool bSuccess ) {
			// Lets the end step run at most once.
			if ( m_didEnd == null ) return;

			if ( !bSuccess ) {
				MCNetManager.SharedInstance.StopForTag( CharaPackLocalStorage.NET_TAG );
			}

			// 管理情報書き出し
			try {
				// Records of packs written before a failure are saved too.
				m_dataInfoDB.WriteTo();
			} catch ( Exception ex ) {
				if ( ex.GetType() == typeof( IOException ) ) {
					ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
					// Returns without calling or clearing the callback.
					return;
				} else {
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
