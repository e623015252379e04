/*
 * Keeps event data on local storage in step with the server's list, using the same call order as
 * the other pack storages: CheckVersion, DownloadVersionList, CheckDownloadingNum, then BootLoad.
 * Pack contents go into a shared data container taken from the game's event data manager, and the
 * per-pack records sit in the event directory. BootLoad runs a coroutine that keeps at most two
 * requests in flight. Each response writes its pack into the container and decrements
 * m_downloadCount. The end step then saves the container and the records in a separate coroutine
 * and calls the stored callback with true on failure.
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
	/// イベントパック
	/// </summary>
	public class EventPackLocalStorage : IDownloadingAssets {
		/////////////////////////////////
		// 以下定数
		private static readonly string NET_TAG = "EventPack";
		private static readonly VersionType VERTION_TYPE = VersionType.eventdata;
		private static readonly FileType FILE_TYPE = FileType.asset;

		// Property
		public bool IsNeedDownload { get; private set; }

		/////////////////////////////////
		// 以下メンバ変数
		private PackDataInfoDB<EventPackDataInfo> m_dataInfoDB = null;
		/// <summary>
		/// Shared with the event data manager; it is loaded in CheckDownloadingNum and saved at the
		/// end together with the records.
		/// </summary>
		private DataFileContainer m_dataContainer = null;
		private EventPackInfoList m_infoList = null;
		private int m_downloadCount = 0;
		/// <summary>
		/// True while the coroutine is still issuing requests.
		/// </summary>
		private bool m_isRequesting = false;
		private System.Action<bool> m_didEnd = null;

		/////////////////////////////////
		// 以下メンバ関数
		// コンストラクト
		public EventPackLocalStorage() {
		}

		// 破棄
		public static void Dispose() {
			// ダウンロードの停止
			MCNetManager.SharedInstance.StopForTag( NET_TAG );
		}

		// ローカルファイルの削除
		public static void Clear() {
			if ( ZALDENEX.IO.Directory.Exists( ClientDefine.EventDirectoryPath ) ) {
				ZALDENEX.IO.Directory.Delete( ClientDefine.EventDirectoryPath, true, false );
			}
		}

		/////////////////////////////////
		// バージョンチェック
		public void CheckVersion( PackDataVersionListDB versionDB ) {
			CheckLocalDirectory();

			// 新しいバージョンがあるか調べる
			if ( !ZALDENEXApp.SharedInstance.VersionManager.IsVersionUp( EventPackLocalStorage.VERTION_TYPE ) ) return;

			versionDB.Remove( ToString() );
		}

		// バージョンリストダウンロード
		public void DownloadVersionList( PackDataVersionListDB versionDB, System.Action<bool> didEnd ) {
			if ( m_dataInfoDB == null ) {
				// Created on first use and then kept across runs.
				m_dataInfoDB = new PackDataInfoDB<EventPackDataInfo>( ClientDefine.EventDirectoryPath );
			}
			m_dataInfoDB.Clear();
			// DataContainer取得
			if ( m_dataContainer == null ) {
                // Fetched once from the event data manager and reused afterwards.
                m_dataContainer = AppMng.Inst.GameMng.QuestMng.EventDataMng.DataContainer;
			}
			// Both the records and the container are emptied in memory here and read back from
			// disk in CheckDownloadingNum.
			m_dataContainer.Clear();

			// バージョンリストが存在する場合は更新する必要は無い
			if ( versionDB.Exists( ToString() ) ) {
				m_infoList = new EventPackInfoList();
				m_infoList.LoadFrom( versionDB.Get( ToString() ), false );
				// Reuses the cached list, so didEnd(false) runs before this method returns.
				didEnd( false );
				return;
			}

			// バージョンリストのダウンロード
			MCNetManager.SharedInstance.StartConnectGet( EventPackLocalStorage.NET_TAG, MeldavelMC.Unity.Net.MCDownloadDataType.Begin.GetNetPriority(), BaseURL + "0_v_v_0.dat", MeldavelMC.Unity.Net.MCDownloadDataType.Begin.ToString(), ( con ) => {
				// エラー判定
				if ( con.IsError ) {
					didEnd( true );
					return;
				}

				m_infoList = new EventPackInfoList();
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
			// EventDataContainer読み込み(m_dataInfoDBの一部なのでメモリにのせる)
			m_dataContainer.ReadFrom();

			// 必要なデータの数を調べる
			int needDLNum = 0;
			foreach ( EventPackInfo info in m_infoList.Items ) {
				EventPackDataInfo dataInfo = m_dataInfoDB.Get( info.ID );
				if ( dataInfo == null ) {
					needDLNum++;
					continue;
				}

				// バージョンが違う
				if ( info.Version != dataInfo.Version ) {
					// 管理情報削除
					m_dataInfoDB.Remove( info.ID );

					// 事前に持ってるデータを削除
					dataInfo.DeletePackData( m_dataContainer );

					// The outdated pack's data was removed from the container and its record
					// dropped, so the download step fetches it again.
					needDLNum++;
					continue;
				}
			}
			HomeIconFile homeIconFile = new HomeIconFile();
			// One more item is counted, after the cache is cleared, when the home icon cache is
			// absent or any pack needs downloading. For example, 2 needed packs give 3, and no
			// needed packs with a missing cache give 1.
			if (!homeIconFile.IsExistCache() || needDLNum > 0) {
				homeIconFile.ClearLocalCache();
				needDLNum++;
			}
			progressData.AddNeedDownlaodNum( needDLNum );
			// Can be true because of the home icon cache alone, even when no pack is missing.
			IsNeedDownload = (needDLNum > 0);
		}
		/////////////////////////////////
		// ブートダウンロード開始
		public void BootLoad( DownloadingProgessData progressData, System.Action<bool> didEnd ) {
			// Set before the coroutine starts, because the coroutine checks it to decide whether
			// to go on.
			m_didEnd = didEnd;

			// DL開始
			MCCoroutineObject.ExecCoroutine( this.DownloadPackData( progressData ) );
		}

		/////////////////////////////////
		private string BaseURL { get {
			string url = string.Empty;
			// The access base plus the localized part, with no OS part; each pack ID and ".dat"
			// are appended to it.
			url = ZALDENEXApp.SharedInstance.VersionManager.GetAccessURLBase( EventPackLocalStorage.VERTION_TYPE, EventPackLocalStorage.FILE_TYPE );
			url = ZALDENEXApp.SharedInstance.VersionManager.AddLocalize( url );

			return url;
		} }

		/////////////////////////////////
		private static void CheckLocalDirectory() {
			if ( !ZALDENEX.IO.Directory.Exists( ClientDefine.EventDirectoryPath ) ) {
				ZALDENEX.IO.Directory.CreateDirectory( ClientDefine.EventDirectoryPath );
			}
		}

		/////////////////////////////////
		private IEnumerator DownloadPackData( DownloadingProgessData progressData ) {
			m_downloadCount = 0;
			// Stays true for the whole request loop, so a response that takes the count to zero
			// mid-loop does not end the run early.
			m_isRequesting = true;
			bool requested = false;

			// 必須データをダウンロードする
			foreach ( EventPackInfo info in m_infoList.Items ) {
				// ダウンロード済みのデータなら何もしない
				if ( m_dataInfoDB.Get( info.ID ) != null ) continue;

				// 次のファイルをDLしてもよいか
				while ( m_downloadCount > 1 ) {
					// Throttles to two outstanding requests: while 2 are in flight the count is 2
					// and the loop waits, and once one finishes and the count drops to 1, the next
					// request is sent.
					yield return null;
				}

				// Stops once the end step has cleared the callback, for example after a network
				// error.
				if ( m_didEnd == null ) yield break;

				// ダウンロード
				this.DownloadPackData( info, this.BaseURL, progressData );
				requested = true;
			}
			// From here on, the response that brings the count to zero ends the run.
			m_isRequesting = false;

			// 全てのデータがダウンロード済み
			if ( m_downloadCount <= 0 ) {
				// When nothing was requested, ends without writing the container or the
				// records.
				if ( requested ) {
					// Every requested pack finished while the loop was still running, and those
					// responses left the end to this branch.
					this.EndProc( true );
				} else {
					m_didEnd( false );
				}
			}
		}

		/////////////////////////////////
		private void DownloadPackData( EventPackInfo info, string baseURL, DownloadingProgessData progressData ) {
			// Counted before the request starts, so the coroutine's throttle sees it at once.
			m_downloadCount++;

			// バンドルのダウンロード
			MCNetManager.SharedInstance.StartConnectGet( EventPackLocalStorage.NET_TAG, MeldavelMC.Unity.Net.MCDownloadDataType.Begin.GetNetPriority(), baseURL + info.ID.ToString() + ".dat", MeldavelMC.Unity.Net.MCDownloadDataType.Begin.ToString(), ( con ) => {
				// エラー判定
				if ( con.IsError ) {
					MCNetManager.SharedInstance.StopForTag( EventPackLocalStorage.NET_TAG );
					// Stops this tag's requests and ends the run as a failure.
					EndProc( false );
					return;
				}

				try {
					EventPackData packData = new EventPackData();
					packData.LoadFrom( con.WWW.bytes );
					packData.WriteDataTo( m_dataContainer );
					m_dataInfoDB.Add( packData );
					packData = null;
				} catch ( Exception ) {
					// Any load or write error calls MCCoroutineObject.StopAll, stops this tag's
					// requests and sets the fatal error state. The stored callback is not called
					// here, and no separate IOException case exists.
					MCCoroutineObject.StopAll();
					MCNetManager.SharedInstance.StopForTag( EventPackLocalStorage.NET_TAG );
					ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.Fatal );
					return;
				}

				// GC
				Memory.GCCollect();

				// ダウンロードイベント
				progressData.AddDownloadEndNum( 1 );

				// カウンタを減らす
				if ( --m_downloadCount <= 0 && !m_isRequesting ) {
					// Ends the run only when no request is outstanding and the coroutine has
					// finished sending them.
					this.EndProc( true );
				}
			} );
		}

		/////////////////////////////////
		private void EndProc( bool bSuccess ) {
			// Saving runs in a coroutine object created for this call; with DestroyAutomatically
			// off, the object lasts until EndProcEx disposes it.
			MCCoroutineObject coServer = MCCoroutineObject.Create();
			coServer.DestroyAutomatically = false;
			// データセーブは非同期で行わせる。
			coServer.Exec( EndProcEx( coServer, bSuccess ) );
		}
		private IEnumerator EndProcEx( MCCoroutineObject co, bool bSuccess ) {
			// Guards against a second end after the callback was cleared.
			if ( m_didEnd == null ) yield break;

			Exception error = null;
			// 管理情報書き出し
			try {
				// 先にDataContainer書き出し
				m_dataContainer.WriteTo();
				// Written inside the same try as the container, so if the container write throws,
				// the records are not written.
				m_dataInfoDB.WriteTo();
			} catch ( Exception e ) {
				error = e;
			}

			// Disposed before the error checks, so the object is released whether or not the write
			// failed.
			co.Dispose();

			if ( error != null ) {
				if ( error.GetType() == typeof( IOException ) ) {
					// Returns without calling or clearing the callback; the app error state
					// reports the failure.
					ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
					yield break;
				} else {
					// Any other write error turns the run into a failure.
					bSuccess = false;
				}
			}

			// ネット停止
			if ( !bSuccess ) {
				// On failure, coroutines and requests are stopped only after saving, so packs
				// already written stay on disk.
				MCCoroutineObject.StopAll();
				MCNetManager.SharedInstance.StopForTag( EventPackLocalStorage.NET_TAG );
			}


			// The callback's argument means error, so success is negated.
			m_didEnd.Invoke( !bSuccess );
			m_didEnd = null;
		}
	}
}
