/*
 * Shows a loading indicator that is shared across scenes. The first SharedInstance access
 * instantiates the prefab and keeps it alive with DontDestroyOnLoad. Visibility follows an
 * MCCountingLock whose callback fades the root in or out, and a fade-out deactivates the object
 * through the tween's TweenFinished message. HoldVisibleOff and HoldVisibleOn suspend display
 * while remembering what the lock asked for.
 */
using System;
using UnityEngine;
using MeldavelMC.Unity;

public class View_NowLoading : MonoBehaviour
{
    static private View_NowLoading ms_Inst = null;
    static public View_NowLoading SharedInstance
    {
        get
        {
            if (ms_Inst != null)
                return ms_Inst;

            // If the prefab fails to load, Create leaves ms_Inst null and this getter returns
            // null.
            Create();
            return ms_Inst;
        }
        private set { }
    }

    static public bool IsDisplayed
    {
        get
        {
            return SharedInstance.IsVisibleLock;
        }
    }

    private const float DURATION = 0.2f;

    private MCCountingLock m_bVisibleLock;
    public bool IsVisibleLock
    {
        get
        {
            return m_bVisibleLock.IsLock;
        }
        set
        {
            m_bVisibleLock.IsLock = value;
        }
    }
    /// <summary>
    /// While m_Hold is set, lock changes are stored in m_HoldActive instead of being shown.
    /// </summary>
    private bool m_HoldActive;
    private bool m_Hold;
    BoxCollider m_Collider;
    Vector3 m_BasePos = Vector3.zero;
    GameObject m_root;

    public void HoldVisibleOff()
    {
        m_Hold = true;
        m_HoldActive = gameObject.activeSelf;
        SetActive(false);
    }
    public void HoldVisibleOn()
    {
        m_Hold = false;
        SetActive(m_HoldActive);
    }

    public void ForceVisibleOff()
    {
        m_bVisibleLock.Reset();
    }

    public void SetOffset(Vector3 offset)
    {
        // The base position is taken on each call, so two SetOffset calls without ResetOffset keep
        // the first offset as the base.
        m_BasePos = gameObject.transform.localPosition;
        gameObject.transform.localPosition = offset;
    }
    public void ResetOffset()
    {
        gameObject.transform.localPosition = m_BasePos;
    }



    static private void Create()
    {
        UnityEngine.Object prefab 
            = MCSceneAssets.Load("Common/View_NowLoading");
        if (prefab == null)
        {
            return;
        }

        GameObject objNowLoading = UnityEngine.Object.Instantiate(prefab) as GameObject;
        View_NowLoading nowLoading = objNowLoading.AddComponent<View_NowLoading>();
        nowLoading.Init();
    }

    private void OnDestroy()
    {
        // Cleared so that the next SharedInstance access creates a new indicator.
        ms_Inst = null;
    }
    
    private void Init()
    {
        DontDestroyOnLoad(gameObject);

        ms_Inst = this;

        UISprite sprite = transform.FindChild("Root/Loading/loading_icon").gameObject.GetComponent<UISprite>();
        sprite.GetComponent<Animation>().wrapMode = WrapMode.Loop;

        m_root      = transform.FindChild("Root").gameObject;
        m_Collider  = m_root.GetComponent<BoxCollider>();

        SetActive(false);

        m_bVisibleLock = new MCCountingLock((bool bLock) =>
        {
            if (m_Hold)
            {
                m_HoldActive = bLock;
                return;
            }

            SetActive(bLock);
        });
    }

    void SetActive( bool active )
    {
       // The collider switches at once while the alpha fades over 0.2 s in or 0.4 s out.
       m_Collider.enabled = active;

        if (active)
        {
            gameObject.SetActive(true);

            TweenAlpha Tween = TweenAlpha.Begin(m_root, DURATION, 1.0f);
            if (Tween != null)
            {
                // Clears a pending fade-out's finish message so it cannot deactivate the object
                // after it is shown again.
                Tween.eventReceiver = null;
                Tween.callWhenFinished = null;
            }
        }
        else
        {
            TweenAlpha Tween = TweenAlpha.Begin(m_root, DURATION * 2f, 0.0f);
            if (Tween != null)
            {
                Tween.eventReceiver = gameObject;
                Tween.callWhenFinished = "TweenFinished";
            }
        }
    }

    public void TweenFinished()
    {
        gameObject.SetActive(false);
    }
}
