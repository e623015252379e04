/*
 * Keeps the character icon packs on local storage in step with the server's list, using the same
 * call order as the other pack storages: CheckVersion, DownloadVersionList, CheckDownloadingNum,
 * then BootLoad. BootLoad requests every missing pack at once. Each response is parsed, written
 * and recorded inside its own callback, which then decrements m_downloadCount. The response that
 * brings the count to zero ends the run through EndProc, which saves the records and calls the
 * stored callback with true on failure. A network error ends the run early, while a storage error
 * only sets the app error state.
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
	/// キャラアイコンパック
	/// </summary>
	public class CharaIconPackLocalStorage : IDownloadingAssets {
		/////////////////////////////////
		// 以下定数
		private static readonly string NET_TAG = "CharaIconPack";
		private static readonly VersionType VERTION_TYPE = VersionType.abundle_charaicon;
		private static readonly FileType FILE_TYPE = FileType.asset;

		// 以下プロパティ
		public bool IsNeedDownload { get; private set; }

		// ローカルパス
		public static string LocalPathOfInfo { get { return ClientDefine.CharaIconDirectoryPath; } }
		/// <summary>
		/// Appended without a separator, so this names a sibling of the info directory: a path "X"
		/// gives "X_1".
		/// </summary>
		public static string LocalPathOfCharaIcon { get { return ClientDefine.CharaIconDirectoryPath + "_1"; } }

		////////////////////////////////////////////////////////
		// 以下メンバ変数
		private PackDataInfoDB<CharaIconPackDataInfo> m_dataInfoDB = new PackDataInfoDB<CharaIconPackDataInfo>( CharaIconPackLocalStorage.LocalPathOfInfo );
		private CharaIconPackInfoList m_infoList = null;
		private int m_downloadCount = 0;
		private System.Action<bool> m_didEnd = null;

		////////////////////////////////////////////////////////
		// 以下メンバ関数
		// コンストラクト
		public CharaIconPackLocalStorage() {
		}

		// 破棄
		public static void Dispose() {
			// ダウンロードの停止
			MCNetManager.SharedInstance.StopForTag( NET_TAG );
		}

		// ローカルファイルの削除
		public static void Clear() {
			// Deletes the sibling icon directory and then the info directory; each is removed on
			// its own, since neither contains the other.
			if ( ZALDENEX.IO.Directory.Exists( ClientDefine.CharaIconDirectoryPath + "_1" ) ) {
				ZALDENEX.IO.Directory.Delete( ClientDefine.CharaIconDirectoryPath + "_1", true, false );
			}
			if ( ZALDENEX.IO.Directory.Exists( CharaIconPackLocalStorage.LocalPathOfInfo ) ) {
				ZALDENEX.IO.Directory.Delete( CharaIconPackLocalStorage.LocalPathOfInfo, true, false );
			}
		}

		/////////////////////////////////
		// バージョンチェック
		public void CheckVersion( PackDataVersionListDB versionDB ) {
			CheckLocalDirectory();

			// 新しいバージョンがあるか調べる
			if ( !ZALDENEXApp.SharedInstance.VersionManager.IsVersionUp( CharaIconPackLocalStorage.VERTION_TYPE ) ) return;

			// Removing the cached list forces DownloadVersionList to fetch it again.
			versionDB.Remove( ToString() );
		}

		// バージョンリストダウンロード
		public void DownloadVersionList( PackDataVersionListDB versionDB, System.Action<bool> didEnd ) {
			// Drops the in-memory records; CheckDownloadingNum reads them back from disk.
			m_dataInfoDB.Clear();

			// バージョンリストが存在する場合は更新する必要は無い
			if ( versionDB.Exists( ToString() ) ) {
				m_infoList = new CharaIconPackInfoList();
				// Reuses the cached list from an earlier run, so no request is made and
				// didEnd(false) runs before this method returns.
				m_infoList.LoadFrom( versionDB.Get( ToString() ), false );
				didEnd( false );
				return;
			}

			// バージョンリストのダウンロード
			MCNetManager.SharedInstance.StartConnectGet( CharaIconPackLocalStorage.NET_TAG, MeldavelMC.Unity.Net.MCDownloadDataType.Begin.GetNetPriority(), BaseURL + "0_v_v_0.dat", MeldavelMC.Unity.Net.MCDownloadDataType.Begin.ToString(), ( con ) => {
				// エラー判定
				if ( con.IsError ) {
					didEnd( true );
					return;
				}

				m_infoList = new CharaIconPackInfoList();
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
			foreach ( CharaIconPackInfo info in m_infoList.Items ) {
				CharaIconPackDataInfo dataInfo = m_dataInfoDB.Get( info.ID );
				if ( dataInfo == null ) {
					needDLNum++;
					continue;
				}

				// バージョンが違う
				if ( info.Version != dataInfo.Version ) {
					// 管理情報削除
					m_dataInfoDB.Remove( info.ID );

					// 事前に持ってるデータを削除
					dataInfo.DeletePackData( CharaIconPackLocalStorage.LocalPathOfInfo, CharaIconPackLocalStorage.LocalPathOfCharaIcon );

					// The record and files were removed above, so DownloadPackData fetches this
					// pack again.
					needDLNum++;
					continue;
				}
			}
			progressData.AddNeedDownlaodNum( needDLNum );
			// For example, 1 missing and 2 outdated packs add 3 to the shared total and set
			// IsNeedDownload.
			IsNeedDownload = (needDLNum > 0);
		}

		/////////////////////////////////
		// ブートダウンロード開始
		public void BootLoad( DownloadingProgessData progressData, System.Action<bool> didEnd ) {
			m_didEnd = didEnd;

			// 次データのダウンロード
			this.DownloadPackData( progressData );
		}

		/////////////////////////////////
		private string BaseURL { get {
			// The base to which each pack ID and ".dat" are appended, taken from a single
			// GetAccessURL call.
			return ( ZALDENEXApp.SharedInstance.VersionManager.GetAccessURL( CharaIconPackLocalStorage.VERTION_TYPE, CharaIconPackLocalStorage.FILE_TYPE ) );
		} }

		/////////////////////////////////
		private static void CheckLocalDirectory() {
			if ( !ZALDENEX.IO.Directory.Exists( CharaIconPackLocalStorage.LocalPathOfInfo ) ) {
				ZALDENEX.IO.Directory.CreateDirectory( CharaIconPackLocalStorage.LocalPathOfInfo );
			}
			if ( !ZALDENEX.IO.Directory.Exists( CharaIconPackLocalStorage.LocalPathOfCharaIcon ) ) {
				ZALDENEX.IO.Directory.CreateDirectory( CharaIconPackLocalStorage.LocalPathOfCharaIcon );
			}
		}

		/////////////////////////////////
		private void DownloadPackData( DownloadingProgessData progressData ) {
			m_downloadCount = 0;

			// 必須データをダウンロードする
			foreach ( CharaIconPackInfo info in m_infoList.Items ) {
				// Stops sending requests once EndProc has cleared the callback.
				if ( m_didEnd == null ) return;

				// ダウンロード済みのデータなら何もしない
				if ( m_dataInfoDB.Get( info.ID ) != null ) continue;

				// ダウンロード
				DownloadPackData( info, this.BaseURL, progressData );
			}

			// 全てのデータがダウンロード済み
			if ( m_downloadCount <= 0 ) {
				// With nothing requested, the run still goes through EndProc, so the records are
				// written before the callback gets false.
				EndProc( true );
			}
		}

		/////////////////////////////////
		private void DownloadPackData( CharaIconPackInfo info, string baseURL, DownloadingProgessData progressData ) {
			// Counted before the request starts, so each response's decrement has a matching
			// increment.
			m_downloadCount++;

			// バンドルのダウンロード
			MCNetManager.SharedInstance.StartConnectGet( CharaIconPackLocalStorage.NET_TAG, MeldavelMC.Unity.Net.MCDownloadDataType.Begin.GetNetPriority(), baseURL + info.ID.ToString() + ".dat", MeldavelMC.Unity.Net.MCDownloadDataType.Begin.ToString(), ( con ) => {
				// エラー判定
				if ( con.IsError ) {
					// Stops this tag's requests and ends the run as a failure; a response handled
					// after this still writes its pack, but its EndProc(true) returns at once
					// because the callback is cleared.
					MCNetManager.SharedInstance.StopForTag( CharaIconPackLocalStorage.NET_TAG );
					EndProc( false );
					return;
				}

				CharaIconPackData packData = new CharaIconPackData();

				// データのロード
				try {
					packData.LoadFrom( con.WWW.bytes );
					packData.WriteTo( CharaIconPackLocalStorage.LocalPathOfInfo, CharaIconPackLocalStorage.LocalPathOfCharaIcon );
					m_dataInfoDB.Add( packData );
				} catch ( Exception e ) {
					// An exact IOException only sets the lack-of-storage state. The count is not
					// decremented, so later responses cannot bring it to zero and EndProc is not
					// reached through them. Other exceptions end the run as a failure.
					if ( e.GetType() == typeof( IOException ) ) {
						ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
					} else {
						EndProc( false );
					}
					return;
				}

				// リストクリア
				packData.ABundleList.Clear();
				// Emptying the bundle list and dropping the reference lets the collection below
				// reclaim this pack's data.
				packData = null;

				// GC
				Memory.GCCollect();

				// ダウンロードイベント
				progressData.AddDownloadEndNum( 1 );

				// カウンタを減らす
				if ( --m_downloadCount <= 0 ) {
					// The response that takes the count from 1 to 0 ends the run with success.
					this.EndProc( true );
				}
			} );
		}

		/////////////////////////////////
		private void EndProc( bool bSuccess ) {
			// Guards against a second end; once the first call clears m_didEnd, later calls return
			// here.
			if ( m_didEnd == null ) return;

			if ( !bSuccess ) {
				MCNetManager.SharedInstance.StopForTag( CharaIconPackLocalStorage.NET_TAG );
			}

			// 管理情報書き出し
			try {
				// Saves the records of every pack written so far, on failure as well as on
				// success.
				m_dataInfoDB.WriteTo();
			} catch ( Exception ex ) {
				if ( ex.GetType() == typeof( IOException ) ) {
					ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
					// Returns without calling or clearing the callback; the app error state
					// reports the failure instead.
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
