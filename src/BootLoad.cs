/*
 * Drives the startup load as a MonoBehaviour. Run shows a progress screen and waits for the server
 * version check. RunEx and RunDataAsset then each fill an MCCoroutineChain with steps that run one
 * loader after another. The pack storages are created in Awake and share one
 * PackDataVersionListDB. It is read from disk in Run and written back after the version checks and
 * again after the version-list downloads. Callback-style loaders are wrapped by ToCoroutineMethod,
 * and any reported error goes through LoadError, which sets IsError so later steps skip
 * themselves.
 */
using System;
using System.Collections;
using MeldavelMC.Unity;
using MeldavelMC.Unity.Net;
using ZALDENEX;
using ZALDENEX.IO;
using ZALDENEX.Net;
using UnityEngine;
using Object = UnityEngine.Object;

public class BootLoad : MonoBehaviour, IDisposable
{
    /// <summary>
    /// Seconds LoadComplete waits after filling the progress bar; Run also uses a tenth of it, 0.1
    /// s, as the delay before RunEx.
    /// </summary>
    private const float WaitTimeAfterComplete = 1.0f;
    
    /// <summary>
    /// Completion callback from Run: it receives false after LoadComplete and true once LoadError
    /// has torn the loader down.
    /// </summary>
    private Action<bool> m_didEnd;
    /// <summary>
    /// Set by every wrapper before it starts a loader and cleared by DidCoroutineEnd; as a single
    /// flag, only one wrapped step can be waiting at a time.
    /// </summary>
    private bool m_bNowLoading;
    /// <summary>
    /// Set once in OnDestroy; late callbacks check it and do nothing after the component is gone.
    /// </summary>
    private bool m_bDestroyed;
    /// <summary>
    /// Created in InitDownloadProgress, so it is null until RunDataAsset runs; loaders add need and
    /// end counts to it.
    /// </summary>
    private DownloadingProgessData m_loadingProgress;
    private MCCoroutineChain m_loadChain;
    private BootProgress m_screen;
    private CardPackLocalStorage m_CardPackStorage;
    private MapPackLocalStorage m_MapPackStorage;
    private ItemIconPackLocalStorage m_ItemIconPackStorage;
    private ModelPackLocalStorage m_ModelPackStorage;
    private BattleEffectPackLocalStorage m_BattleEffectPackStorage;
    private CharaPackLocalStorage m_CharaPackLocalStorage;
    private CharaIconPackLocalStorage m_CharaIconPackLocalStorage;
    private SilhouetteIconPackLocalStorage m_SilhouetteIconPackLocalStorage;
    private AttributeIconPackLocalStorage m_AttributeIconPackLocalStorage;
    private EventPackLocalStorage m_EventPackLocalStorage;
    readonly private PackDataVersionListDB m_packVersionListDB;

    /// <summary>
    /// Set by LoadError and never cleared; each wrapped step and LoadComplete return at once while
    /// it is true.
    /// </summary>
    public bool IsError { private set; get; }

    public BootLoad()
    {
        // The database object exists from construction, but its contents are only loaded when Run
        // calls InitVersionList.
        m_packVersionListDB = new PackDataVersionListDB(ClientDefine.VersionDirectoryPath + "0v_v0.dat");
    }
    
    /// <summary>
    /// Tears down what Run and RunEx set up: running coroutines, the static storage state, the
    /// chain and the progress screen, then destroys this component. LoadComplete and LoadError both
    /// call it before invoking m_didEnd.
    /// </summary>
    public void Dispose()
    {
        StopAllCoroutines();
        StorageDispose();
        
        if (m_loadChain != null)
        {
            m_loadChain.Reset();
            Object.Destroy(m_loadChain);
            m_loadChain = null;
        }
        if (m_screen != null)
        {
            Object.Destroy(m_screen.gameObject);
            m_screen = null;
        }
        // Run lowers the connection limit to 1 during boot; here it is set to 2.
        MCNetManager.SharedInstance.MAX_CONNET_COUNT = 2;
        if (ZALDENEXNetManager.SharedInstance.IsEnableLoadingDisp == false)
            ZALDENEXNetManager.SharedInstance.IsEnableLoadingDisp = true;

        Object.Destroy(this);
    }
    
    /// <summary>
    /// Coroutine entry point whose result arrives later through didEnd; the version request is
    /// asynchronous, so this coroutine finishes long before loading does.
    /// </summary>
    public IEnumerator Run(Action<bool> didEnd)
    {
        m_didEnd = didEnd;

        yield return null;
        
        InitVersionList();

        m_screen = MCUIManager.CreateChild(GameMng.Inst.Scene.UIBase,
            MCSceneAssets.Load<GameObject>("Boot/BootProgress")).AddComponent<BootProgress>();
        m_screen.Init();

        MCNetManager.SharedInstance.MAX_CONNET_COUNT = 1;
        ZALDENEXNetManager.SharedInstance.IsEnableLoadingDisp = false;

        ZALDENEXApp.SharedInstance.VersionManager.BootLoad(bError =>
        {
            // The component may have been destroyed while the version request was in flight; the
            // result is then dropped.
            if (m_bDestroyed)
            {
                return;
            }
            if (bError)
            {
                LoadError();
                return;
            }
            // Invoke calls by method name, so renaming RunEx breaks this silently; the delay is
            // 1.0 / 10 = 0.1 s.
            Invoke("RunEx", WaitTimeAfterComplete / 10.0f);
        });
    }
    
    /// <summary>
    /// Second stage: stops on an app update or an unresolved server, otherwise compares local packs
    /// with the version list and queues one version-list download per storage, then moves on to
    /// RunDataAsset when the chain finishes.
    /// </summary>
    private void RunEx()
    {
        if (!CheckAppVersion())
        {
            // CheckAppVersion has already shown the update dialog; its close callback ends boot
            // through LoadError(false).
            return;
        }
        
        if (!ZALDENEXApp.SharedInstance.VersionManager.ResolveAccessServer())
        {
            // The fatal state is handed to ZALDENEXApp; neither LoadError nor m_didEnd is called
            // on this path.
            ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.Fatal);
            return;
        }
        
        StorageCheckVersion();
        
        // The chain component is created once and reused by RunDataAsset; Reset clears earlier
        // steps before new ones are pushed.
        if (m_loadChain == null)
        {
            m_loadChain = gameObject.AddComponent<MCCoroutineChain>();
        }
        m_loadChain.Reset();

        StorageDownVerList();

        System.GC.Collect();

        StartCoroutine(m_loadChain.Run(() =>
        {
            if (!CheckVersion())
            {
                return;
            }
            // Again a by-name Invoke, 0.005 s later, so RunDataAsset starts outside the chain's
            // completion callback.
            Invoke("RunDataAsset", 0.005f);
        }));
    }

    void Awake()
    {
        // Marks file I/O as being in boot mode until OnDestroy clears it.
        FileIOHelper.IsBootLoad = true;
        // Awake runs when the component is added, so the storages exist before Run or RunEx use
        // them.
        StoregeCreate();
    }
    
    void OnDestroy()
    {
        if (m_bDestroyed)
        {
            return;
        }
        m_bDestroyed = true;
        
        FileIOHelper.IsBootLoad = false;
        
        // Only the map storage is a component on this GameObject, so it is the only one destroyed
        // here; the others are handled by StorageDispose.
        Object.Destroy(m_MapPackStorage);
        m_MapPackStorage = null;
    }

    IEnumerator test()
    {
        yield return null;
    }

    /// <summary>
    /// Third stage: counts pending downloads, then builds the main chain in a fixed order:
    /// localization, parameters, pack storages, asset banks, auto-login, an optional hunt retry and
    /// finally LoadComplete.
    /// </summary>
    private void RunDataAsset()
    {
        ZALDENEXNetManager.SharedInstance.IsEnableLoadingDisp = false;
        
        // If counting throws, LoadError runs; the chain below is still built, but every wrapped
        // step and LoadComplete return at once because IsError is set.
        InitDownloadProgress();
        
        if (m_loadChain == null)
        {
            m_loadChain = gameObject.AddComponent<MCCoroutineChain>();
        }
        m_loadChain.Reset();

        Localization.instance.Reset();
        m_loadChain.Push(ToCoroutineMethod(LoadLocalizeData));
        m_loadChain.Push(ToCoroutineMethod(ZALDENEXApp.SharedInstance.ParamManager.BootLoad));
        
        StorageBootLoad();
        
        AssetsBootLoad();

        m_loadChain.Push(ToCoroutineMethod(ZALDENEXApp.SharedInstance.LoginControl.StartAutoLogin));

        // The hunt retry is added only when a HuntControl instance exists at the moment the chain
        // is built.
        if (HuntControl.Inst != null)
        {
            m_loadChain.Push(ToCoroutineMethod(HuntControl.RetryRequestHuntEnd));
        }
        
        // LoadComplete is pushed as an iterator, so its IsError check happens when the chain
        // reaches it, not here.
        m_loadChain.Push(LoadComplete());
        
        System.GC.Collect();
        
        StartCoroutine(m_loadChain.Run(null));
    }

    /// <summary>
    /// Adapts a callback-style loader to a coroutine: it starts the loader with DidCoroutineEnd as
    /// the callback and yields one frame at a time until that callback clears m_bNowLoading. As an
    /// iterator, nothing in it, including the IsError check, runs until the chain enumerates it.
    /// </summary>
    private IEnumerator ToCoroutineMethod(Action<Action<bool>> loadMethod)
    {
        if (IsError)
        {
            yield break;
        }
        
        m_bNowLoading = true;
        loadMethod(DidCoroutineEnd);
        while (m_bNowLoading)
        {
            yield return null;
        }

        Memory.GCCollect();
    }

    /// <summary>
    /// Same adapter for loaders that report counts into m_loadingProgress; the field is read when
    /// the step starts, after InitDownloadProgress has set it.
    /// </summary>
    private IEnumerator ToCoroutineMethod(Action<DownloadingProgessData, Action<bool>> loadMethod)
    {
        if (IsError)
        {
            yield break;
        }
        
        m_bNowLoading = true;
        loadMethod(m_loadingProgress, DidCoroutineEnd);
        while (m_bNowLoading)
        {
            yield return null;
        }

        Memory.GCCollect();
    }

    /// <summary>
    /// Same adapter for loaders that read or update the shared version list database.
    /// </summary>
    private IEnumerator ToCoroutineMethod(Action<PackDataVersionListDB, Action<bool>> loadMethod)
    {
        if (IsError)
        {
            yield break;
        }

        m_bNowLoading = true;
        loadMethod(m_packVersionListDB, DidCoroutineEnd);
        while (m_bNowLoading)
        {
            yield return null;
        }

        Memory.GCCollect();
    }

    /// <summary>
    /// Variant for loaders that are coroutines themselves: it waits for the nested coroutine to end
    /// instead of polling m_bNowLoading.
    /// </summary>
    private IEnumerator ToCoroutineMethodEx(Func<DownloadingProgessData, Action<bool>, IEnumerator> loadMethod)
    {
        if (IsError)
        {
            yield break;
        }
        
        m_bNowLoading = true;
        yield return StartCoroutine(loadMethod(m_loadingProgress, DidCoroutineEnd));
        
        Memory.GCCollect();
    }
    
    /// <summary>
    /// Every wrapped loader reports here; clearing the flag lets the waiting wrapper continue, and
    /// an error starts LoadError unless the component is already destroyed.
    /// </summary>
    private void DidCoroutineEnd(bool bError)
    {
        m_bNowLoading = false;
        if (!bError || m_bDestroyed)
        {
            return;
        }
        
        LoadError();
    }

    /// <summary>
    /// Runs at most once because of the IsError guard. With bDispDialog it waits for the user to
    /// close the error dialog; without it, as after the app-update dialog, it tears down at once.
    /// Either way m_didEnd receives true.
    /// </summary>
    private void LoadError(bool bDispDialog = true)
    {
        if (IsError)
        {
            return;
        }
        
        IsError = true;
        
        MCNetManager.SharedInstance.StopAll();
        if (bDispDialog)
        {
            BootProgress.SetDispError(() =>
            {
                Dispose();
                Object.Destroy(this);

                m_didEnd(true);
            });
        }
        else
        {
            Dispose();
            Object.Destroy(this);

            m_didEnd(true);
        }
    }

    /// <summary>
    /// Last chain step: fills the progress bar, waits WaitTimeAfterComplete, hides the screen if
    /// downloads were shown, unloads unused assets and collects garbage, then disposes and reports
    /// success.
    /// </summary>
    private IEnumerator LoadComplete()
    {
        if (IsError)
        {
            yield break;
        }
        
        m_screen.EndProgressBar();
        yield return new WaitForSeconds(WaitTimeAfterComplete);
        
        if (m_loadingProgress.IsNeedDownlaoding)
        {
            m_screen.gameObject.SetActive(false);
        }

        yield return Resources.UnloadUnusedAssets();
        
        Memory.GCCollect();
        // Finalizers queued by the first collection run here, and the second collection reclaims
        // what they released.
        System.GC.WaitForPendingFinalizers();
        Memory.GCCollect();

        Dispose();

        m_didEnd(false);
    }

    /// <summary>
    /// Returns false when an app update is required; boot then stops in RunEx and ends through the
    /// dialog's callback.
    /// </summary>
    private bool CheckAppVersion()
    {
        if (ZALDENEXApp.SharedInstance.VersionManager.IsAppVersionUp())
        {
            ZALDENEXApp.SharedInstance.DispAppVersionUpDialog(() =>
            {
                LoadError(false);
            });
            return false;
        }
        return true;
    }

    /// <summary>
    /// For each of param_game, param_other and localize whose version went up, it drops the local
    /// cache before RunDataAsset loads that data again, then records the new versions. It returns
    /// true on every path.
    /// </summary>
    private bool CheckVersion()
    {
        VersionManager verMgr = ZALDENEXApp.SharedInstance.VersionManager;

        if (verMgr.IsVersionUp(VersionType.param_game))
        {
            ZALDENEXApp.SharedInstance.ParamManager.ClearLocalCache(VersionType.param_game);
        }
        if (verMgr.IsVersionUp(VersionType.param_other))
        {
            ZALDENEXApp.SharedInstance.ParamManager.ClearLocalCache(VersionType.param_other);
        }
        if (verMgr.IsVersionUp(VersionType.localize))
        {
            Localization.instance.ClearLocalStorage();
        }

        verMgr.UpdateCurrentVersion();
        
        return true;
    }

    private void InitDownloadProgress()
    {
        m_loadingProgress = new DownloadingProgessData();

        try
        {
            CheckLocalizeDownloadingNum(m_loadingProgress);
            ZALDENEXApp.SharedInstance.ParamManager.CheckDownloadingNum(m_loadingProgress);
            StorageCheckNum();
        }
        catch(Exception)
        {
            LoadError();
            return;
        }
        
        if (m_loadingProgress.IsNeedDownlaoding)
        {
            m_screen.DispProgressBar(m_loadingProgress);
        }
    }

    /// <summary>
    /// Creates the data directory if it is absent, then counts one download when no local
    /// localization data exists; LoadLocalizeData adds the matching end count.
    /// </summary>
    private void CheckLocalizeDownloadingNum(DownloadingProgessData progressData)
    {
        Localization localization = Localization.instance;
        if (!Directory.Exists(localization.DataDirectoryPath))
        {
            Directory.CreateDirectory(localization.DataDirectoryPath);
        }
        if (!localization.IsExistLocalStorage())
        {
            progressData.AddNeedDownlaodNum(1);
        }
    }

    private void LoadLocalizeData(DownloadingProgessData progressData, Action<bool> didEnd)
    {
        Localization localization = Localization.instance;
        // This is read before BootLoad runs, so the end count is added only when this call fetched
        // missing data. Example: with no local data the need count is 1 and success adds an end
        // count of 1; with existing data both are 0.
        bool bExistLocalData = localization.IsExistLocalStorage();
        
        localization.BootLoad(ZALDENEXApp.SharedInstance.VersionManager.GetAccessURL(VersionType.localize, FileType.file), bError =>
        {
            if (!bError && !bExistLocalData)
            {
                progressData.AddDownloadEndNum(1);
            }
            didEnd(bError);
        });
    }

    /// <summary>
    /// Creates one instance of each pack storage; the map storage is a component on this
    /// GameObject, and the rest are plain objects.
    /// </summary>
    private void StoregeCreate()
    {
        m_CardPackStorage = new CardPackLocalStorage();
        m_MapPackStorage = gameObject.AddComponent<MapPackLocalStorage>();
        m_ItemIconPackStorage = new ItemIconPackLocalStorage();
        m_ModelPackStorage = new ModelPackLocalStorage();
        m_BattleEffectPackStorage = new BattleEffectPackLocalStorage();
        m_CharaPackLocalStorage       = new CharaPackLocalStorage();
        m_CharaIconPackLocalStorage   = new CharaIconPackLocalStorage();
        m_SilhouetteIconPackLocalStorage   = new SilhouetteIconPackLocalStorage();
        m_AttributeIconPackLocalStorage = new AttributeIconPackLocalStorage();
        m_EventPackLocalStorage     = new EventPackLocalStorage();
    }

    /// <summary>
    /// Calls the static Dispose of each storage type, not a method on the instance fields.
    /// </summary>
    private void StorageDispose()
    {
        CardPackLocalStorage.Dispose();
        MapPackLocalStorage.Dispose();
        ItemIconPackLocalStorage.Dispose();
        ModelPackLocalStorage.Dispose();
        BattleEffectPackLocalStorage.Dispose();
        CharaPackLocalStorage.Dispose();
        CharaIconPackLocalStorage.Dispose();
        SilhouetteIconPackLocalStorage.Dispose();
        AttributeIconPackLocalStorage.Dispose();
        EventPackLocalStorage.Dispose();
    }

    /// <summary>
    /// Lets each storage compare its local pack data against the shared version list before the
    /// database is saved.
    /// </summary>
    private void StorageCheckVersion()
    {
        m_CardPackStorage.CheckVersion(m_packVersionListDB);
        m_MapPackStorage.CheckVersion(m_packVersionListDB);
        m_ItemIconPackStorage.CheckVersion(m_packVersionListDB);
        m_ModelPackStorage.CheckVersion(m_packVersionListDB);
        m_BattleEffectPackStorage.CheckVersion(m_packVersionListDB);
        m_CharaPackLocalStorage.CheckVersion(m_packVersionListDB);
        m_CharaIconPackLocalStorage.CheckVersion(m_packVersionListDB);
        m_SilhouetteIconPackLocalStorage.CheckVersion(m_packVersionListDB);
        m_AttributeIconPackLocalStorage.CheckVersion(m_packVersionListDB);
        m_EventPackLocalStorage.CheckVersion(m_packVersionListDB);
        
        // A failed write is reported to ZALDENEXApp, but boot continues.
        try
        {
            m_packVersionListDB.WriteTo();
        }
        catch(Exception e)
        {
            ZALDENEXApp.SharedInstance.SetError(e);
        }
    }

    /// <summary>
    /// Creates the version directory when it is missing, then loads the database from its file
    /// there.
    /// </summary>
    private void InitVersionList()
    {
        if (!Directory.Exists(ClientDefine.VersionDirectoryPath))
        {
            Directory.CreateDirectory(ClientDefine.VersionDirectoryPath);
        }
        m_packVersionListDB.ReadFrom();
    }
    
    /// <summary>
    /// Queues one version-list download per storage, in the same order as StoregeCreate, followed
    /// by DownloadVersionListEnd to save the updated database.
    /// </summary>
    private void StorageDownVerList()
    {                                           
        m_loadChain.Push(ToCoroutineMethod(m_CardPackStorage.DownloadVersionList));
        m_loadChain.Push(ToCoroutineMethod(m_MapPackStorage.DownloadVersionList));
        m_loadChain.Push(ToCoroutineMethod(m_ItemIconPackStorage.DownloadVersionList));
        m_loadChain.Push(ToCoroutineMethod(m_ModelPackStorage.DownloadVersionList));
        m_loadChain.Push(ToCoroutineMethod(m_BattleEffectPackStorage.DownloadVersionList));
        m_loadChain.Push(ToCoroutineMethod(m_CharaPackLocalStorage.DownloadVersionList));
        m_loadChain.Push(ToCoroutineMethod(m_CharaIconPackLocalStorage.DownloadVersionList));
        m_loadChain.Push(ToCoroutineMethod(m_SilhouetteIconPackLocalStorage.DownloadVersionList));
        m_loadChain.Push(ToCoroutineMethod(m_AttributeIconPackLocalStorage.DownloadVersionList));
        m_loadChain.Push(ToCoroutineMethod(m_EventPackLocalStorage.DownloadVersionList));
        
        m_loadChain.Push(ToCoroutineMethod(DownloadVersionListEnd));
    }

    /// <summary>
    /// On a write failure it reports the exception to ZALDENEXApp and returns without calling
    /// didEnd; on success it reports no error.
    /// </summary>
    private void DownloadVersionListEnd(Action<bool> didEnd)
    {
        try
        {
            m_packVersionListDB.WriteTo();
        }
        catch(Exception e)
        {
            ZALDENEXApp.SharedInstance.SetError(e);
            return;
        }
        
        didEnd(false);
    }

    /// <summary>
    /// Queues each storage's BootLoad in StoregeCreate order, adding a GCProc step after each
    /// storage whose IsNeedDownload is true at queuing time.
    /// </summary>
    private void StorageBootLoad()
    {
        m_loadChain.Push(ToCoroutineMethod(m_CardPackStorage.BootLoad));
        if (m_CardPackStorage.IsNeedDownload)
        {
            m_loadChain.Push(GCProc());
        }
        
        m_loadChain.Push(ToCoroutineMethod(m_MapPackStorage.BootLoad));
        if (m_MapPackStorage.IsNeedDownload)
        {
            m_loadChain.Push(GCProc());
        }
        
        m_loadChain.Push(ToCoroutineMethod(m_ItemIconPackStorage.BootLoad));
        if (m_ItemIconPackStorage.IsNeedDownload)
        {
            m_loadChain.Push(GCProc());
        }
        
        m_loadChain.Push(ToCoroutineMethod(m_ModelPackStorage.BootLoad));
        if (m_ModelPackStorage.IsNeedDownload)
        {
            m_loadChain.Push(GCProc());
        }

        m_loadChain.Push(ToCoroutineMethod(m_BattleEffectPackStorage.BootLoad));
        if (m_BattleEffectPackStorage.IsNeedDownload)
        {
            m_loadChain.Push(GCProc());
        }
        
        m_loadChain.Push(ToCoroutineMethod(m_CharaPackLocalStorage.BootLoad));
        if (m_CharaPackLocalStorage.IsNeedDownload)
        {
            m_loadChain.Push(GCProc());
        }

        m_loadChain.Push(ToCoroutineMethod(m_CharaIconPackLocalStorage.BootLoad));
        if (m_CharaIconPackLocalStorage.IsNeedDownload)
        {
            m_loadChain.Push(GCProc());
        }

        m_loadChain.Push(ToCoroutineMethod(m_SilhouetteIconPackLocalStorage.BootLoad));
        if (m_SilhouetteIconPackLocalStorage.IsNeedDownload)
        {
            m_loadChain.Push(GCProc());
        }

        m_loadChain.Push(ToCoroutineMethod(m_AttributeIconPackLocalStorage.BootLoad));
        if (m_AttributeIconPackLocalStorage.IsNeedDownload)
        {
            m_loadChain.Push(GCProc());
        }
        
        m_loadChain.Push(ToCoroutineMethod(m_EventPackLocalStorage.BootLoad));
        if (m_EventPackLocalStorage.IsNeedDownload)
        {
            m_loadChain.Push(GCProc());
        }
    }
    
    static private IEnumerator GCProc()
    {
        yield break;
    }

    private void StorageCheckNum()
    {
        m_CardPackStorage.CheckDownloadingNum(m_loadingProgress);
        m_MapPackStorage.CheckDownloadingNum(m_loadingProgress);
        m_ItemIconPackStorage.CheckDownloadingNum(m_loadingProgress);
        m_ModelPackStorage.CheckDownloadingNum(m_loadingProgress);
        m_BattleEffectPackStorage.CheckDownloadingNum(m_loadingProgress);
        m_CharaPackLocalStorage.CheckDownloadingNum(m_loadingProgress);
        m_CharaIconPackLocalStorage.CheckDownloadingNum(m_loadingProgress);
        m_SilhouetteIconPackLocalStorage.CheckDownloadingNum(m_loadingProgress);
        m_AttributeIconPackLocalStorage.CheckDownloadingNum(m_loadingProgress);
        m_EventPackLocalStorage.CheckDownloadingNum(m_loadingProgress);
    }

    /// <summary>
    /// Queues BootLoad for eight asset banks from ZALDENEXApp, pushed after the storage steps.
    /// </summary>
    private void AssetsBootLoad()
    {
        m_loadChain.Push(ToCoroutineMethod(ZALDENEXApp.SharedInstance.CardAssets.BootLoad));
        m_loadChain.Push(ToCoroutineMethod(ZALDENEXApp.SharedInstance.MapAssets.BootLoad));
        m_loadChain.Push(ToCoroutineMethod(ZALDENEXApp.SharedInstance.ModelAssets.BootLoad));
        m_loadChain.Push(ToCoroutineMethod(ZALDENEXApp.SharedInstance.ItemIconAssets.BootLoad));
        m_loadChain.Push(ToCoroutineMethod(ZALDENEXApp.SharedInstance.BattleEffectAssets.BootLoad));
        m_loadChain.Push(ToCoroutineMethod(ZALDENEXApp.SharedInstance.CharaAssets.BootLoad));
        m_loadChain.Push(ToCoroutineMethod(ZALDENEXApp.SharedInstance.SilhouetteIconAssets.BootLoad));
        m_loadChain.Push(ToCoroutineMethod(ZALDENEXApp.SharedInstance.AttributeIconAsset.BootLoad));
    }
}
