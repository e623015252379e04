/*
 * Scrolls a row of labels sideways under _RootObj to show the newest presents or messages.
 * AddChildLabel or SetText lay the labels out left to right. ResetTextPos puts the row at
 * FIRST_OFFSET, starts a panel fade-in and arms the timer. The owner then calls UpdateScroll every
 * frame: it moves the row left until it has travelled the full text width, waits _Interval on
 * m_Timer and then reports the end. m_AlhpaAnim pauses scrolling during the fade, and EndAlpha,
 * called by the tween's finish callback, clears it. With _AutoLoop the row is reset and scrolls
 * again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// プレゼントやメッセージの最新表示用のスクロールを担当してます.
/// </summary>
public class UIInfobarScroll : MonoBehaviour
{
    public static readonly string INVALID_TEXT = string.Empty;
    public static readonly float NEXT_RECENT_INTERVAL = 2.0f;
    public static readonly float TEXT_MOVE_SPEED = 128.0f;
    public static readonly float FIRST_OFFSET = 25.0f;

    [SerializeField]
    private Transform _RootObj;
    [SerializeField]
    private UIPanel _Panel;
    [SerializeField]
    private UILabel _LabelSize;

    [SerializeField]
    private float _MoveSpeed = TEXT_MOVE_SPEED;
    [SerializeField]
    private float _Interval = NEXT_RECENT_INTERVAL;
    /// <summary>
    /// Gap in pixels placed between neighbouring labels, both in layout and in the total width.
    /// </summary>
    [SerializeField]
    private float _LabelInterval = 12.0f;
    [SerializeField]
    private bool   m_AlhpaAnim;
    /// <summary>
    /// Negative total text width: the x position at which the row counts as fully scrolled past.
    /// </summary>
    private float  m_MoveRange;
    private Timer  m_Timer = new Timer( true, NEXT_RECENT_INTERVAL );
    [SerializeField]
    private bool    _AutoLoop    = false;
    private List<UILabel> m_LabelList = new List<UILabel>();

    // 表示・非表示.
    public bool isDisp
    {
        get
        {
            // With no panel the bar reports itself hidden, and the setter below does nothing.
            return _Panel != null ? _Panel.enabled : false;
        }
        set
        {
            if( _Panel == null )
            {
                return;
            }
            _Panel.enabled = value;
        }
    }

    // 初期化.
    public void Init( UILabel text )
    {
        // サイズ測定用.
        if( _LabelSize == null )
        {
            // The size label is created inactive, so it never shows; new labels only copy its font
            // and scale.
            GameObject obj = new GameObject( "DefaultLabel" );
            obj.transform.parent        = this.transform;
            obj.transform.localScale    = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            obj.SetActive( false );
            _LabelSize = obj.AddComponent<UILabel>();
            if( text != null )
            {
                _LabelSize.font = text.font;
                _LabelSize.transform.localScale = text.transform.localScale;
                // サイズ測定用のため、余分になるから元は削除しておく.
                text.gameObject.SetActive( false );
            }
        }

        this.Clear();
        if( text != null )
        {
            // The template's text becomes the first scrolling label, used as a localization key
            // like every added label.
            this.AddChildLabel( text.text, text.supportEncoding );
        }
        m_Timer.Set( _Interval );
    }
    public void SetConfig( float moveSpeed, float interval )
    {
        _MoveSpeed  = moveSpeed;
        _Interval   = interval;
    }
    public void Replace(string target, string replace)
    {
        foreach (UILabel child in m_LabelList)
        {
            child.text = child.text.Replace(target, replace);
        }
    }
    public void Format(params object[] args)
    {
        foreach (UILabel child in m_LabelList)
        {
            child.text = string.Format(child.text, args);
        }
    }
    // スクロール更新.
    public bool UpdateScroll()
    {
        // With no labels there is nothing to show, so this reports the scroll as already finished.
        if(m_LabelList.Count == 0)
        {
            return true;
        }
        if( !this.isDisp )
        {
            return false;
        }

        // Scrolling waits while the fade-in runs; EndAlpha releases it.
        if( m_AlhpaAnim )
        {
            return false;
        }

        // 出現待機.
        if( _RootObj.localPosition.x > m_MoveRange )
        {
            _RootObj.localPosition += new Vector3( -Time.smoothDeltaTime * _MoveSpeed, 0.0f, 0.0f );
            return false;
        }

        // 移動終わりから少し経た後に終了か被せる.
        bool isEnd = m_Timer.Update();

        if( isEnd )
        {
            if(_AutoLoop)
            {
                this.ResetTextPos( 0.0f );
            }
        }

        return isEnd;
    }

    // 現在までに設定されてラベルかの幅を取得.
    public float GetTextWidthThis()
    {
        float width = 0.0f;
        for(int i = 0; i < m_LabelList.Count; ++i)
        {
            // Example: widths 100 and 80 with a 12 gap give 192, because the gap is added only
            // between labels and not after the last one.
            width += m_LabelList[i].GetTextWidth(true, UIFont.SymbolStyle.None);
            if(i < m_LabelList.Count - 1)
            {
                width += _LabelInterval;
            }
        }
        return width;
    }

    // 移動できる距離を返却.
    public float GetRestRange()
    {
        if( _RootObj == null )
        {
            return 0.0f;
        }
        // Distance still left to scroll; it is positive while the row is moving and zero or below
        // once finished.
        return _RootObj.transform.localPosition.x - m_MoveRange;
    }


    // 文字を設定する.
    public void SetText( string text, bool encoding )
    {
        this.Clear();
        this.AddChildLabel( text, encoding );
    }

    // テキストの位置を初期化する.
    public void ResetTextPos( float lastScroll )
    {
        // Computed from the current labels, so it must be called again after labels are added or
        // changed.
        m_MoveRange  = -this.GetTextWidthThis();

        // オフセット側に冗長なスペースがあることにより、スクリーン外から表示が登場して不自然に映るので、その分を移動.
        _RootObj.transform.localPosition  = new Vector3( FIRST_OFFSET - lastScroll, 0.0f, 0.0f );

        TweenAlpha tween = null;
        if( _Panel != null )
        {
            // SetTweenAlpha also registers EndAlpha as the finish callback through
            // SetAlphaCallback.
            this.SetTweenAlpha();
        }

        if( tween != null )
        {
            tween.eventReceiver     = this.gameObject;
            tween.callWhenFinished  = "EndAlpha";
        }

        // Set before the fade ends, so UpdateScroll holds the row in place until EndAlpha runs.
        m_AlhpaAnim = true;

        m_Timer.Set( _Interval );
    }

    public void SetAlphaCallback( bool isEmpty = false )
    {
        if( _Panel == null )
        {
            return;
        }
        TweenAlpha tween = _Panel.GetComponent<TweenAlpha>();
        if( tween != null )
        {
            tween.eventReceiver     = this.gameObject;
            // Passing true clears the callback, so the fade ends without calling EndAlpha and
            // scrolling stays paused.
            tween.callWhenFinished  = isEmpty ? String.Empty : "EndAlpha";
        }
    }

    public void RestartAlpha()
    {
        if( _Panel == null )
        {
            return;
        }
        TweenAlpha tween = _Panel.GetComponent<TweenAlpha>();
        // Only a fade that is still running is restarted, and always from fully transparent.
        if( tween != null && tween.enabled )
        {
            tween.from = 0.0f;
            tween.Reset();
        }
    }

    // アルファTweenを作る.
    private TweenAlpha SetTweenAlpha()
    {
        if( _Panel == null )
        {
            return null;
        }
        // Fades the panel from 0 to 1 over one second after a 0.2 s delay; ignoreTimeScale false
        // makes it follow Time.timeScale.
        TweenAlpha tween = UITweener.Begin<TweenAlpha>( _Panel.gameObject, 1.0f );

        float from = 0.0f;
        float to   = 1.0f;

        tween.ignoreTimeScale   = false;
        tween.delay = 0.2f;
        tween.from  = from;
        tween.to    = to;

        tween.enabled = true;
        this.SetAlphaCallback( false );
        tween.Reset();
        return tween;
    }

    public void EndAlpha()
    {
        m_AlhpaAnim = false;
    }

    public UILocalize FindToKey( string key )
    {
        UILocalize local = null;
        foreach (UILabel label in m_LabelList)
        {
            UILocalize find = label.GetComponent<UILocalize>();
            // Returns the first label whose localization key matches, or null if none does.
            if( find != null && String.Compare( find.key, key ) == 0 )
            {
                local = find;
                break;
            }
        }
        return local;
    }

    public void ResetLabelPos()
    {
        foreach (UILabel label in m_LabelList)
        {
            label.transform.localPosition  = Vector3.zero;
        }

        float offset = 0.0f;
        foreach (UILabel label in m_LabelList)
        {
            // Example: widths 100 and 80 with a 12 gap place the labels at x 0 and 112; the left
            // pivot makes x the text's left edge.
            label.transform.localPosition  = new Vector3( offset, 0.0f, 0.0f );
            offset += label.GetTextWidth(true, UIFont.SymbolStyle.None) + _LabelInterval;
        }
    }

    public void Clear()
    {
        foreach (UILabel label in m_LabelList)
        {
            // Destroy is deferred to the end of the frame, but the list is emptied at once, so
            // counts and widths drop right away.
            GameObject.Destroy( label.gameObject );
        }
        m_LabelList.Clear();
    }
    public void AddChildLabel(string text, bool isEncoding)
    {
        // Named by the current count, so labels added after a Clear are numbered from Label_0
        // again.
        GameObject childLabelObj        = new GameObject("Label_"+m_LabelList.Count);
        childLabelObj.transform.parent  = _RootObj.transform;
        childLabelObj.transform.localScale      = Vector3.one;
        childLabelObj.transform.localPosition   = Vector3.zero;

        UILabel childLabel = childLabelObj.AddComponent<UILabel>();
        if( _LabelSize != null )
        {
            childLabel.font = _LabelSize.font;
            childLabel.transform.localScale = _LabelSize.transform.localScale;
        }

        childLabel.supportEncoding = isEncoding;
        childLabel.pivot = UIWidget.Pivot.Left;

        m_LabelList.Add( childLabel );

        // The text is treated as a localization key. The component is disabled and Localize is
        // called once directly to set the label text.
        UILocalize localize = childLabel.gameObject.AddComponent<UILocalize>();
        localize.enabled    = false;
        localize.key        = text;
        localize.Localize();

        this.ResetLabelPos();
    }
    // MonoBehaviour methods.
    void Awake()
    {
        if( _Panel == null )
        {
            _Panel = GetComponent<UIPanel>();
        }

        if( _Panel != null )
        {
            // The panel starts fully transparent, so nothing shows until SetTweenAlpha fades it
            // in.
            _Panel.alpha = 0.0f;
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
