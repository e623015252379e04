/*
 * Keeps a local copy of the attribute icon packs in step with the server. Callers run CheckVersion
 * first, then DownloadVersionList, which fills m_infoList from the version list cached in
 * versionDB or from the server. Next comes CheckDownloadingNum, which loads the local info DB,
 * drops stale packs and counts missing ones, and then BootLoad, which fetches each missing pack
 * one at a time in a coroutine. m_infoList and m_dataInfoDB are shared across these steps, so the
 * later two need the version list loaded first. Completion callbacks receive true on error and
 * false on success.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using MeldavelMC.Unity.Net;

namespace ZALDENEX.Net
{
    public class AttributeIconPackLocalStorage : IDownloadingAssets
    {
        /// <summary>
        /// Every request started here uses this tag, so a single StopForTag call cancels them all.
        /// </summary>
        private static readonly string NET_TAG = "AttributeIconPack";
        private static readonly VersionType VERTION_TYPE = VersionType.abundle_attributeicon;
        private static readonly FileType FILE_TYPE = FileType.asset;

        private AttributeIconPackInfoList m_infoList = null;
        private int m_downloadCount = 0;
        public bool IsNeedDownload { get; private set; }

        /// <summary>
        /// Holds the BootLoad callback until EndProc runs. EndProc then clears it, and the download
        /// loop treats null as already finished.
        /// </summary>
        private Action<bool> m_didEnd;

        /// <summary>
        /// In-memory record of the packs on disk. CheckDownloadingNum loads it, each finished
        /// download adds to it, and EndProc saves and empties it.
        /// </summary>
        private PackDataInfoDB<AttributeIconPackDataInfo> m_dataInfoDB = new PackDataInfoDB<AttributeIconPackDataInfo>(LocalPathOfInfo);

        public AttributeIconPackLocalStorage() { }

        public static string LocalPathOfInfo { get { return ClientDefine.AttributeIconDirectoryPath; } }
        /// <summary>
        /// Icon asset files go in a sibling directory whose name is the info directory path with
        /// "_1" appended.
        /// </summary>
        public static string LocalPathOfAttributeIcon { get { return ClientDefine.AttributeIconDirectoryPath + "_1"; } }

        public static void Dispose()
        {
            MCNetManager.SharedInstance.StopForTag(NET_TAG);
        }

        public static void Clear()
        {
            if (IO.Directory.Exists(LocalPathOfAttributeIcon)) { IO.Directory.Delete(LocalPathOfAttributeIcon, true, false); }
            if (IO.Directory.Exists(LocalPathOfInfo)) { IO.Directory.Delete(LocalPathOfInfo, true, false); }
        }

        /// <summary>
        /// チェックバージョン
        /// </summary>
        public void CheckVersion(PackDataVersionListDB versionDB)
        {
            CheckLocalDirectory();
            // On a version increase the cached version list, keyed by ToString(), is dropped, so
            // the next DownloadVersionList fetches it from the server again.
            if (ZALDENEXApp.SharedInstance.VersionManager.IsVersionUp(VERTION_TYPE)) { versionDB.Remove(ToString()); }
        }


        /// <summary>
        /// バージョンリストのダウンロード
        /// </summary>
        public void DownloadVersionList(PackDataVersionListDB versionDB, Action<bool> didEnd)
        {
            // Emptied here; CheckDownloadingNum later refills it with ReadFrom.
            m_dataInfoDB.Clear();
            if (versionDB.Exists(ToString()))
            {
                m_infoList = new AttributeIconPackInfoList();
                m_infoList.LoadFrom(versionDB.Get(ToString()), false);
                didEnd(false);
            }
            else
            {
                // Fetches the version list file 0_v_v_0.dat from the base URL and caches its
                // binary form in versionDB under the same key.
                MCNetManager.SharedInstance.StartConnectGet(NET_TAG, MCDownloadDataType.Critical.GetNetPriority(), BaseURL + "0_v_v_0.dat", MCDownloadDataType.Critical.ToString(), con =>
                {
                    if (con.IsError) { didEnd(true); return; }
                    m_infoList = new AttributeIconPackInfoList();

                    try
                    {
                        m_infoList.LoadFrom(con.WWW.bytes);
                        versionDB.Add(ToString(), m_infoList.ToBinary());
                    }
                    catch (Exception ex)
                    {
                        // The type test is exact, so only a plain IOException is reported as lack
                        // of storage, and in that case didEnd is not called. Any other exception,
                        // IOException subclasses included, reports an error through didEnd.
                        if (ex.GetType() == typeof(IOException)) { ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.LackOfLocalStorage); return; }
                        didEnd(true);
                        return;
                    }

                    didEnd(false);
                });
            }
        }


        /// <summary>
        /// ステータスチェック
        /// </summary>
        public void CheckDownloadingNum(DownloadingProgessData progressData)
        {
            // Worked case: three listed packs, where one has no local record, one has a different
            // version and one matches, give a count of two.
            IsNeedDownload = false;
            m_dataInfoDB.ReadFrom();
            int needDownloadNum = 0;
            foreach (AttributeIconPackInfo info in m_infoList.Items)
            {
                AttributeIconPackDataInfo dataInfo = m_dataInfoDB.Get(info.ID);
                if (dataInfo == null)
                {
                    needDownloadNum++;
                    continue;
                }

                if (info.Version != dataInfo.Version)
                {
                    // The stale record is removed and its files deleted, so DownloadPackData later
                    // sees the pack as missing and fetches it again.
                    m_dataInfoDB.Remove(info.ID);
                    dataInfo.DeletePackData(LocalPathOfInfo, LocalPathOfAttributeIcon);
                    needDownloadNum++;

                    continue;
                }
            }

            progressData.AddNeedDownlaodNum(needDownloadNum);
            IsNeedDownload = needDownloadNum > 0;
        }


        /// <summary>
        /// パック情報とローカルデーターのチェック
        /// パック情報の取得はず済で
        /// </summary>
        public void BootLoad(DownloadingProgessData progressData, Action<bool> didEnd)
        {
            // Stored rather than passed along so that EndProc can call it once and then null it.
            m_didEnd = didEnd;
            MCCoroutineObject.ExecCoroutine(DownloadPackData(progressData));
        }

        //================================================================================
        // private member.
        //================================================================================
        private string BaseURL
        {
            get { return ZALDENEXApp.SharedInstance.VersionManager.GetAccessURL(VERTION_TYPE, FILE_TYPE); }
        }

        /// <summary>
        /// Creates both directories if they are absent; CheckVersion runs this before anything
        /// reads or writes them.
        /// </summary>
        static void CheckLocalDirectory()
        {
            if (!IO.Directory.Exists(LocalPathOfInfo)) { IO.Directory.CreateDirectory(LocalPathOfInfo); }
            if (!IO.Directory.Exists(LocalPathOfAttributeIcon)) { IO.Directory.CreateDirectory(LocalPathOfAttributeIcon); }
        }

        private IEnumerator DownloadPackData(DownloadingProgessData progressData)
        {
            m_downloadCount = 0;
            // Queues only packs with no record in m_dataInfoDB. This relies on CheckDownloadingNum
            // having loaded the DB and removed stale entries.
            List<AttributeIconPackInfo> list = new List<AttributeIconPackInfo>(m_infoList.Items.Count);
            foreach (AttributeIconPackInfo info in m_infoList.Items)
            {
                if (null != m_dataInfoDB.Get(info.ID)) { continue; }
                m_downloadCount++;
                list.Add(info);
            }

            // With nothing to fetch, the call still goes through EndProc so the DB is saved and
            // the callback fires.
            if (m_downloadCount <= 0) { EndProc(true); yield break; }

            var isDownloadError = false;
            foreach (AttributeIconPackInfo info in list)
            {
                // EndProc may already have run, and that ends the loop.
                if (null == m_didEnd) { break; }
                var isDownloadEnd = false;
                // Each download is awaited by polling isDownloadEnd every frame, so packs are
                // fetched one after another.
                DownloadPackData(info, BaseURL, (bool bError) =>
                {
                    isDownloadEnd = true;
                    if (bError) { isDownloadError = true; } else
                    {
                        progressData.AddDownloadEndNum(1);
                        // Counts successes down; at zero, EndProc(true) reports success. Example:
                        // two queued packs go 2, 1, 0, and EndProc runs after the second.
                        if (--m_downloadCount <= 0) { EndProc(true); }
                    }
                });

                while(!isDownloadEnd) { yield return null; }
                if (isDownloadError)
                {
                    Memory.GCCollect();
                    EndProc(false);
                    break;
                }
            }
        }


        private void DownloadPackData(AttributeIconPackInfo info, string baseURL, Action<bool> didEnd)
        {
            // The pack URL is the base URL plus the pack ID and ".dat"; ID 12 gives "12.dat".
            MCNetManager.SharedInstance.StartConnectGet(NET_TAG, MCDownloadDataType.Critical.GetNetPriority(), baseURL + info.ID.ToString() + ".dat", MCDownloadDataType.Critical.ToString(), con =>
            {
                // A failed request cancels every request under the tag before it reports the
                // error.
                if (con.IsError) { MCNetManager.SharedInstance.StopForTag(NET_TAG); didEnd(true); return; }

                var co = MCCoroutineObject.Create() as MCCoroutineObject;
                // Kept alive so the coroutine can span frames; DidDownloadProc disposes it after
                // calling didEnd.
                co.DestroyAutomatically = false;
                co.StartCoroutine(DidDownloadProc(co, con.WWW.bytes, didEnd));
            });
        }

        private IEnumerator DidDownloadProc(MCCoroutineObject co, byte[] data, Action<bool> didEnd)
        {
            var packData = new AttributeIconPackData();

            // The record enters m_dataInfoDB only after LoadFrom and WriteTo both succeed. EndProc
            // saves it to disk later.
            try { packData.LoadFrom(data); packData.WriteTo(LocalPathOfInfo, LocalPathOfAttributeIcon); m_dataInfoDB.Add(packData); }
            catch (Exception ex)
            {
                ZALDENEXApp.SharedInstance.SetError(ex.GetType() == typeof(IOException) ? ZALDENEXApp.ErrorStateType.LackOfLocalStorage : ZALDENEXApp.ErrorStateType.Other); yield break;
            }

            packData = null;

            // Waits one frame after dropping the parsed pack, then collects garbage.
            yield return null;
            Memory.GCCollect();
            didEnd(false);
            co.Dispose();
        }

        private void EndProc(bool bSuccess)
        {
            // This guard makes the result report once per BootLoad.
            if (null == m_didEnd) { return; }
            if (!bSuccess) { MCNetManager.SharedInstance.StopForTag(NET_TAG); }

            try { m_dataInfoDB.WriteTo(); }
            catch (Exception ex) { if (ex.GetType() == typeof(IOException)) { ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.LackOfLocalStorage); return; } else { bSuccess = false; } }
            
            m_dataInfoDB.Clear();
            // The callback argument is the error flag, the inverse of bSuccess.
            m_didEnd(!bSuccess);
            m_didEnd = null;
        }
    }
}
