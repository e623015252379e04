/*
 * Loads a named atlas from one of two asset stores and assigns it to a configured set of sprite
 * widgets. Start calls Load with the serialized file name. If the app or the item icon store is
 * not ready yet, the state becomes Reserve and Update calls Load again every frame until it is.
 * The store's callback goes through DidLoadAtlas, which sets Success or Failed, disables the
 * component, records the file name and hands the atlas to SetAtlas. Each live instance sits in a
 * static list so IsLoading can report pending work across loaders, and OnDestroy releases the
 * atlases this loader recorded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アトラスをロードしたり参照をかためたり色々するコンポーネント
/// </summary>
public class AtlasLoader : MonoBehaviour
{
    /// <summary>
    /// Life cycle of one load: Empty until Load runs, Reserve while waiting for the app, Load while
    /// a store is fetching, then Failed or Success.
    /// </summary>
    enum EState
    {
        Empty,
        Reserve,
        Load,
        Failed,
        Success,
    }

    private EState m_State = EState.Empty;

    /// <summary>
    /// True while waiting for the app or for a store; Empty, Failed and Success all read false.
    /// </summary>
    public bool isLoad { get { return m_State == EState.Load || m_State == EState.Reserve; } }

    public bool isSuccess { get { return m_State == EState.Success; } }

    [SerializeField]
    private string _AtlasFileName = string.Empty;
    public string AtlasFileName
    {
        // When _isLocalize is set, the serialized name is treated as a localization key and the
        // localized string is returned.
        get { return _isLocalize ? Localization.Localize(_AtlasFileName) : _AtlasFileName; }
    }
    [SerializeField]
    private bool _isOnceOnly = true;

    [Serializable]
    public class WidgetObj
    {
        [SerializeField]
        public UIWidget _Obj;
        [SerializeField]
        public string _SpriteName = string.Empty;
        [SerializeField]
        public bool _isPixelPerfect = true;
    }
    [SerializeField]
    public WidgetObj[] _Widgets = new WidgetObj[0];

    [SerializeField]
    private bool _isLocalize;

    // =============================

    private enum ELoadType
    {
        ItemIconAtlas,
        AttributeIcon,
    }
    /// <summary>
    /// Chooses which store Load talks to and which release call OnDestroy makes.
    /// </summary>
    [SerializeField]
    private ELoadType _LoadType;

    /// <summary>
    /// When false, OnDestroy leaves every atlas this loader loaded in its store.
    /// </summary>
    public bool _isClearOnDestroy = true;

    // =============================

    public virtual bool IsTutorial()
    {
        return false;
    }
    /// <summary>
    /// Callback kept only while a load is reserved; Update passes it back into Load, and
    /// DidLoadAtlas clears it.
    /// </summary>
    private Action<bool> DidEnd;
    /// <summary>
    /// Reports whether any registered loader that still has widgets is neither Failed nor Success.
    /// Example: a loader in Reserve with two widgets makes this true; after it succeeds with
    /// _isOnceOnly set, its widget array is empty and it is skipped.
    /// </summary>
    public static bool IsLoading()
    {
        foreach ( AtlasLoader inst in instanceList ){
            if ( inst._Widgets.Length == 0 ){
                continue;
            }
            if ( inst.m_State == EState.Failed || inst.m_State == EState.Success ){
                continue;
            }
            return true;
        }
        return false;
    }
    public virtual void Load(string fileName, Action<bool> didEnd=null)
    {
        _AtlasFileName = fileName;
		// Until the app and the item icon store exist, the load is only reserved and Update
		// retries it every frame.
		if (!ZALDENEXApp.IsReady || ZALDENEXApp.SharedInstance == null || ZALDENEXApp.SharedInstance.ItemIconAssets == null || ZALDENEXApp.SharedInstance.ItemIconAssets.UIAssets == null) {
            m_State = EState.Reserve;
            // Keeps the first reserved callback; a later reserved call with a different callback
            // does not replace it.
            DidEnd = DidEnd ?? didEnd;
            return;
        }
        switch ( _LoadType ){
        case ELoadType.AttributeIcon:
            m_State = EState.Load;
            ZALDENEXApp.SharedInstance.AttributeIconAsset.LoadAtlas(
                fileName
                , atlas =>
                {
                    // The store may answer after this component is destroyed; Unity's overloaded
                    // == makes a destroyed component compare equal to null, so nothing runs then.
                    if ( this == null || gameObject == null ){
                        return;
                    }
                    DidLoadAtlas(fileName, atlas, didEnd);
                });
            break;
        case ELoadType.ItemIconAtlas:
            InnerLoadFrom_ItemIconAtlas(fileName, didEnd);
            break;
        }
    }

    private void InnerLoadFrom_ItemIconAtlas(string fileName, Action<bool> didEnd)
    {
        var uiAssets = ZALDENEXApp.SharedInstance.ItemIconAssets.UIAssets;

        // Gives up when the atlas is not already held and the store has no free space; m_State is
        // set to Failed in this case.
        if (!uiAssets.IsExist(fileName) && !uiAssets.IsSpace())
        {
            m_State = EState.Failed;
            if ( didEnd != null ){
                didEnd(false);
            }
            return;
        }

        m_State = EState.Load;
        ZALDENEXApp.SharedInstance.ItemIconAssets.LoadAtlas(
                fileName
            , false
            , atlas =>
            {
                if ( this == null || gameObject == null ){
                    return;
                }
                DidLoadAtlas(fileName, atlas, didEnd);
            });
    }

    /// <summary>
    /// Shared completion path for both stores, where a null atlas means failure. didEnd gets false
    /// when the loader is gone or the atlas is null, and true only after the widgets are updated.
    /// </summary>
    private void DidLoadAtlas(string fileName, UIAtlas atlas, Action<bool> didEnd=null)
    {
        if ( this == null ){
            if ( didEnd != null ){
                didEnd(false);
            }
            return;
        }
        m_State = atlas != null ? EState.Success : EState.Failed;
        // Disabling stops Update, so a finished loader never calls Load again on its own.
        enabled = false;
        DidEnd = null;

        if ( !isSuccess ){
            if ( didEnd != null ){
                didEnd(false);
            }
            return;
        }
        // Each name is recorded once, so OnDestroy releases it once.
        if (!m_LoadHistory.Contains(fileName))
        {
            m_LoadHistory.Add(fileName);
        }

        SetAtlas(atlas);

        if ( didEnd != null ){
            didEnd(true);
        }
    }

    /// <summary>
    /// Always removes from the item icon store, whatever _LoadType is.
    /// </summary>
    public void Remove()
    {
        ZALDENEXApp.SharedInstance.ItemIconAssets.UIAssets.Remove(_AtlasFileName);
    }

    /// <summary>
    /// Returns the first entry whose widget's GameObject has the given name, or null when none
    /// matches.
    /// </summary>
    public WidgetObj GetObjet(string objName)
    {
        foreach ( var obj in _Widgets ){
            if ( obj._Obj.gameObject.name == objName ){
                return obj;
            }
        }
        return null;
    }

    private void SetAtlas(UIAtlas atlas)
    {
        if ( _Widgets == null ){
            return;
        }

        foreach ( var obj in _Widgets ){
            if ( !IsUISprite(obj._Obj) ){
                continue;
            }
            var sprite = (UISprite)obj._Obj;
            // Captures the name before the atlas changes, so the key is the one the sprite had as
            // configured.
            if ( String.IsNullOrEmpty(obj._SpriteName) ){
                obj._SpriteName = sprite.spriteName;
            }

            sprite.atlas = atlas;
            sprite.spriteName = Localization.Localize(obj._SpriteName);

            if ( obj._isPixelPerfect ){
                sprite.MakePixelPerfect();
            }
        }

        if ( _isOnceOnly ){
            _Widgets = new WidgetObj[0];
        }
    }
    /// <summary>
    /// Compares exact runtime types against four sprite classes, so a class derived from one of
    /// them is not matched.
    /// </summary>
    private bool IsUISprite(UIWidget obj)
    {
        if ( obj == null ){
            return false;
        }
        if ( obj.GetType() == typeof(UISprite) ){
            return true;
        }
        if ( obj.GetType() == typeof(UISlicedSprite) ){
            return true;
        }
        if ( obj.GetType() == typeof(UIFilledSprite) ){
            return true;
        }
        if ( obj.GetType() == typeof(UITiledSprite) ){
            return true;
        }
        return false;
    }

    static List<AtlasLoader> instanceList = new List<AtlasLoader>();

    void OnDestroy()
    {
        // Unregisters before the early return, so even loaders that keep their atlases leave
        // IsLoading's list.
        instanceList.Remove(this);
        if ( !_isClearOnDestroy ){
            return;
        }
        switch ( _LoadType ){
        case ELoadType.ItemIconAtlas:
            if ( ZALDENEXApp.SharedInstance != null ){
                foreach (var loadAtlas in m_LoadHistory)
                {
                    ZALDENEXApp.SharedInstance.ItemIconAssets.UIAssets.Remove(loadAtlas);
                }
            }
            break;
        case ELoadType.AttributeIcon:
            string debugText = string.Empty;
            foreach ( var loadAtlas in m_LoadHistory ){
                if ( ZALDENEXApp.SharedInstance != null ){
                    ZALDENEXApp.SharedInstance.AttributeIconAsset.ClearMemCache(loadAtlas);
                }
                debugText += "\n" + loadAtlas;
            }
            break;
        }
    }

    private List<string> m_LoadHistory = new List<string>();

    //--------------------監視系--------------------
    void Awake()
    {
        instanceList.Add(this);
    }

    void Start()
    {
        // A loader with no file name never loads and is dropped from the registry, so it cannot
        // hold IsLoading true.
        if ( String.IsNullOrEmpty(AtlasFileName) ){
            instanceList.Remove(this);
        }
        else{
            Load(AtlasFileName, DidEnd);
        }
    }

    void Update()
    {
        if ( m_State == EState.Reserve ){
            Load(AtlasFileName, DidEnd);
        }
    }
}
