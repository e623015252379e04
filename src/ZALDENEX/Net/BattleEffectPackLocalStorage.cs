/*
 * Keeps a local copy of the battle effect packs and the effect config file in step with the
 * server. Callers run CheckVersion, then DownloadVersionList, which loads m_infoList from the
 * versionDB cache or from the server. Next, CheckDownloadingNum loads the local info DB, removes
 * stale packs and counts what must be fetched, counting the config file as one extra item.
 * BootLoad then loads the config if it has no cache and fetches the missing packs one at a time.
 * Callbacks receive true on error and false on success.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using MeldavelMC.Unity.Net;

namespace ZALDENEX.Net
{
    public class BattleEffectPackLocalStorage : IDownloadingAssets
    {
        /// <summary>
        /// All requests made here share this tag, so StopForTag cancels them together.
        /// </summary>
        private static readonly string NET_TAG = "BattleEffectAssets";
        private static readonly VersionType VERTION_TYPE = VersionType.abundle_battleeffect;
        private static readonly FileType FILE_TYPE = FileType.asset;

        private BattleEffectPackInfoList m_infoList = null;
        private int m_downloadCount = 0;
        public bool IsNeedDownload { get; private set; }

        /// <summary>
        /// BootLoad callback. EndProc calls it once and then nulls it, and the download loop stops
        /// on null.
        /// </summary>
        private Action<bool> m_didEnd;

        /// <summary>
        /// Local pack records: filled by ReadFrom in CheckDownloadingNum, added to per download,
        /// then written and cleared by EndProc.
        /// </summary>
        private PackDataInfoDB<BattleEffectPackDataInfo> m_dataInfoDB = new PackDataInfoDB<BattleEffectPackDataInfo>(LocalPathOfInfo);

        public BattleEffectPackLocalStorage() { }


        public static string LocalPathOfInfo { get { return ClientDefine.BattleEffectDirectoryPath; } }
        /// <summary>
        /// Effect asset files live in a sibling directory named after the info directory with "_1"
        /// appended.
        /// </summary>
        public static string LocalPathOfBattleEffect { get { return ClientDefine.BattleEffectDirectoryPath + "_1"; } }

        public static void Dispose()
        {
            MCNetManager.SharedInstance.StopForTag(NET_TAG);
        }

        public static void Clear()
        {
            // Removes the effect and info directories along with their contents.
            if (IO.Directory.Exists(LocalPathOfBattleEffect)) { IO.Directory.Delete(LocalPathOfBattleEffect, true, false); }
            if (IO.Directory.Exists(LocalPathOfInfo)) { IO.Directory.Delete(LocalPathOfInfo, true, false); }
        }

        /// <summary>
        /// チェックバージョン
        /// </summary>
        public void CheckVersion(PackDataVersionListDB versionDB)
        {
            CheckLocalDirectory();
            // A version increase drops the cached version list, so DownloadVersionList requests it
            // from the server again.
            if (ZALDENEXApp.SharedInstance.VersionManager.IsVersionUp(VERTION_TYPE)) { versionDB.Remove(ToString()); }
        }


        /// <summary>
        /// バージョンリストのダウンロード
        /// </summary>
        public void DownloadVersionList(PackDataVersionListDB versionDB, Action<bool> didEnd)
        {
            // Cleared here; CheckDownloadingNum reloads it from disk.
            m_dataInfoDB.Clear();
            if (versionDB.Exists(ToString()))
            {
                m_infoList = new BattleEffectPackInfoList();
                m_infoList.LoadFrom(versionDB.Get(ToString()), false);
                didEnd(false);
            }
            else
            {
                // Downloads 0_v_v_0.dat, parses it and stores its binary form in versionDB under
                // ToString().
                MCNetManager.SharedInstance.StartConnectGet(NET_TAG, MCDownloadDataType.Critical.GetNetPriority(), BaseURL + "0_v_v_0.dat", MCDownloadDataType.Critical.ToString(), con =>
                {
                    if (con.IsError) { didEnd(true); return; }
                    m_infoList = new BattleEffectPackInfoList();

                    try
                    {
                        m_infoList.LoadFrom(con.WWW.bytes);
                        versionDB.Add(ToString(), m_infoList.ToBinary());
                    }
                    catch (Exception ex)
                    {
                        // Only an exception whose type is exactly IOException sets the storage
                        // error, and in that case didEnd is skipped. Every other exception calls
                        // didEnd(true).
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
            IsNeedDownload = false;
            m_dataInfoDB.ReadFrom();
            int needDownloadNum = 0;
            foreach (BattleEffectPackInfo info in m_infoList.Items)
            {
                // Packs with no local record are counted; packs whose version differs are deleted
                // and counted.
                BattleEffectPackDataInfo dataInfo = m_dataInfoDB.Get(info.ID);
                if (dataInfo == null)
                {
                    needDownloadNum++;
                    continue;
                }

                if (info.Version != dataInfo.Version)
                {
                    // Removing the record makes DownloadPackData treat the pack as missing and
                    // fetch it again.
                    m_dataInfoDB.Remove(info.ID);
                    dataInfo.DeletePackData(LocalPathOfInfo, LocalPathOfBattleEffect);
                    needDownloadNum++;
                    continue;
                }
            }

            EffectConfigFile config = new EffectConfigFile();
            // The config file adds one to the count and has its cache cleared whenever no cache
            // exists or any pack is due. Example: one stale pack with the cache present gives 1 +
            // 1 = 2.
            if (!config.IsExistCache() || needDownloadNum > 0) { config.ClearLocalCache(); needDownloadNum++; }

            progressData.AddNeedDownlaodNum(needDownloadNum);
            IsNeedDownload = needDownloadNum > 0;
        }


        /// <summary>
        /// パック情報とローカルデーターのチェック
        /// パック情報の取得はず済で
        /// </summary>
        public void BootLoad(DownloadingProgessData progressData, Action<bool> didEnd)
        {
            // Kept in a field so that EndProc, reached from several paths, can invoke it and clear
            // it.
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
        /// Creates the info and effect directories when missing; CheckVersion calls this first.
        /// </summary>
        static void CheckLocalDirectory()
        {
            if (!IO.Directory.Exists(LocalPathOfInfo)) { IO.Directory.CreateDirectory(LocalPathOfInfo); }
            if (!IO.Directory.Exists(LocalPathOfBattleEffect)) { IO.Directory.CreateDirectory(LocalPathOfBattleEffect); }
        }

        private IEnumerator DownloadPackData(DownloadingProgessData progressData)
        {
            // Loads the config when no cache exists, waits each frame for its callback, then
            // reports one finished item to match the extra count from CheckDownloadingNum.
            EffectConfigFile config = new EffectConfigFile();
            if (!config.IsExistCache())
            {
                var isDownloadEnd = false;
                config.Load(() => { isDownloadEnd = true; });
                while (!isDownloadEnd) { yield return null; }
                progressData.AddDownloadEndNum(1);
            }

            m_downloadCount = 0;
            // Collects only packs without a record in m_dataInfoDB, which CheckDownloadingNum must
            // have loaded.
            List<BattleEffectPackInfo> list = new List<BattleEffectPackInfo>(m_infoList.Items.Count);
            foreach (BattleEffectPackInfo info in m_infoList.Items)
            {
                if (null != m_dataInfoDB.Get(info.ID)) { continue; }
                m_downloadCount++;
                list.Add(info);
            }

            // An empty queue still reaches EndProc so the DB is written and the callback fires.
            if (m_downloadCount <= 0) { EndProc(true); yield break; }

            var isDownloadError = false;
            foreach (BattleEffectPackInfo info in list)
            {
                // A null callback means EndProc has already run.
                if (null == m_didEnd) { break; }
                var isDownloadEnd = false;
                // Sequential: each pack's callback must set isDownloadEnd before the next pack
                // starts.
                DownloadPackData(info, BaseURL, (bool bError) =>
                {
                    isDownloadEnd = true;
                    if (bError) { isDownloadError = true; }
                    else
                    {
                        progressData.AddDownloadEndNum(1);
                        // Decrements per success. The last one, for example 1 to 0, runs GC and
                        // then EndProc(true).
                        if (--m_downloadCount <= 0) { Memory.GCCollect(); EndProc(true); }
                    }
                });

                while (!isDownloadEnd) { yield return null; }
                // On error, EndProc(false) stops the tag's requests and reports failure.
                if(isDownloadError) { EndProc(false); break; }
            }
        }


        private void DownloadPackData(BattleEffectPackInfo info, string baseURL, Action<bool> didEnd)
        {
            // Requests baseURL + ID + ".dat"; ID 7 gives "7.dat".
            MCNetManager.SharedInstance.StartConnectGet(NET_TAG, MCDownloadDataType.Critical.GetNetPriority(), baseURL + info.ID.ToString() + ".dat", MCDownloadDataType.Critical.ToString(), con =>
            {
                // Stops all requests under the tag, then reports the error.
                if (con.IsError) { MCNetManager.SharedInstance.StopForTag(NET_TAG); didEnd(true); return; }

                var co = MCCoroutineObject.Create() as MCCoroutineObject;
                // The coroutine object outlives this frame; DidDownloadProc disposes it at the
                // end.
                co.DestroyAutomatically = false;
                co.StartCoroutine(DidDownloadProc(co, con.WWW.bytes, didEnd));
            });
        }

        private IEnumerator DidDownloadProc(MCCoroutineObject co, byte[] data, Action<bool> didEnd)
        {
            var packData = new BattleEffectPackData();

            // Parses the pack, writes its files, and only then records it in m_dataInfoDB for
            // EndProc to save.
            try { packData.LoadFrom(data); packData.WriteTo(LocalPathOfInfo, LocalPathOfBattleEffect); m_dataInfoDB.Add(packData); }
            catch (Exception ex)
            {
                ZALDENEXApp.SharedInstance.SetError(ex.GetType() == typeof(IOException) ? ZALDENEXApp.ErrorStateType.LackOfLocalStorage : ZALDENEXApp.ErrorStateType.Other); yield break;
            }

            packData = null;

            // Yields a frame after releasing packData, then collects garbage before reporting
            // success.
            yield return null;
            Memory.GCCollect();
            didEnd(false);
            co.Dispose();
        }

        private void EndProc(bool bSuccess)
        {
            if (null == m_didEnd) { return; }
            // Failure cancels any remaining requests under the tag.
            if (!bSuccess) { MCNetManager.SharedInstance.StopForTag(NET_TAG); }

            try { m_dataInfoDB.WriteTo(); }
            catch (Exception ex) { if (ex.GetType() == typeof(IOException)) { ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.LackOfLocalStorage); return; } else { bSuccess = false; } }

            m_dataInfoDB.Clear();
            // Passes the error flag, which is true when bSuccess is false.
            m_didEnd(!bSuccess);
            m_didEnd = null;
        }
    }
}
