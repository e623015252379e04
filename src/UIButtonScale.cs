using UnityEngine;

/// <summary>
/// Attaching this script to a button will result in it scaling itself in response to the user's actions.
/// </summary>
[AddComponentMenu("NGUI/Interaction/Button Scale")]
public class UIButtonScale : MonoBehaviour
{
    /// <summary>
    /// Tween target property.
    /// </summary>
    public Transform tweenTarget;
    
    /// <summary>
    /// Scale tween delay time.
    /// </summary>
    public float delay = 0;
    
    /// <summary>
    /// Scale tween duration.
    /// </summary>
    private float duration;
    
    /// <summary>
    /// Scale tween method.
    /// </summary>
    public UITweener.Method method = UITweener.Method.Linear;

    /// <summary>
    /// Hovered state scale value. (if negative, calculated from button_hover_scale)
    /// </summary>
    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);

    /// <summary>
    /// Pressed state scale value. (if negative, calculated from button_pressed_scale)
    /// </summary>
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);

    /// <summary>
    /// Animation scale value.
    /// </summary>
    public Vector3 animScale = Vector3.one;
    
    /// <summary>
    /// Add depth on pressed.
    /// </summary>
    public int AddDepth = 1;


    /// <summary>
    /// Hovered state scale value.
    /// </summary>
    Vector3 m_hover = new Vector3(1f, 1f, 1f);
    
    /// <summary>
    /// Pressed state scale value.
    /// </summary>
    Vector3 m_pressed = new Vector3(1f, 1f, 1f);
    
    /// <summary>
    /// Scale animation variable.
    /// </summary>
    Vector3 toScale = new Vector3(1f, 1f, 1f);

    /// <summary>
    /// Widget array on object.
    /// </summary>
    UIWidget[] wds;
    
    /// <summary>
    /// Original graphics depth info.
    /// </summary>
    int[] OriginalDepth;

    /// <summary>
    /// Scale tweener variable.
    /// </summary>
    TweenScale m_tweenScale;
    
    /// <summary>
    /// Original transform scale.
    /// </summary>
    private Vector3 mScale;
    
    /// <summary>
    /// Initializing finished flag.
    /// </summary>
    private bool mStarted = false;
    
    /// <summary>
    /// Highlighted state flag.
    /// </summary>
    private bool mHighlighted = false;
    
    /// <summary>
    /// Animation scale-in now flag.
    /// </summary>
    private bool inScaleIn = false;

    /// <summary>
    /// Animation scale-out now flag.
    /// </summary>
    private bool inScaleOut = false;
    
    /// <summary>
    /// Button pushing now flag.
    /// </summary>
    private bool pushing = false;
    
    /// <summary>
    /// Button released & add animation speed.
    /// </summary>
    private bool addSpeed = false;
    
    /// <summary>
    /// Start animation request time.
    /// </summary>
	private float startTime = -1;
    
    /// <summary>
    /// Last frame time for timeout detection.
    /// </summary>
    private float time_delay = -1;

    /// <summary>
    /// Beginning scale-out.
    /// </summary>
    private float beginTime = -1;
    
    /// <summary>
    /// Speed up rate.
    /// </summary>
	private const float ADD_SPEED_RATE = 0.35f;

    /// <summary>
    /// Initializer.
    /// </summary>
    void Start ()
	{
		// Start can run twice, once from OnPress and again from Unity. This guard keeps mScale
		// from being captured again while the button is already grown.
		if (!mStarted)
		{
			mStarted = true;
			if (tweenTarget == null) tweenTarget = transform;
			mScale = tweenTarget.localScale;
            
		}
        
        // read parameters
        m_hover = AppMng.ButtonControl.button_hover_scale;
        m_pressed = AppMng.ButtonControl.button_pressed_scale;
        duration = AppMng.ButtonControl.button_duration_time;
        
        // A negative component overrides the shared ButtonControl value with its magnitude, e.g.
        // hover.x = -1.2 gives m_hover.x = 1.2. Non-negative fields are ignored.
        if (hover.x < 0f) m_hover.x = hover.x * -1f;
        if (hover.y < 0f) m_hover.y = hover.y * -1f;
        if (hover.z < 0f) m_hover.z = hover.z * -1f;

        if (pressed.x < 0f) m_pressed.x = pressed.x * -1f;
        if (pressed.y < 0f) m_pressed.y = pressed.y * -1f;
        if (pressed.z < 0f) m_pressed.z = pressed.z * -1f;


        // gather widget info on object
        wds = base.gameObject.GetComponentsInChildren<UIWidget>();
        // OriginalDepth is index-aligned with wds and recorded once, so widgets added later are
        // not raised or restored.
        OriginalDepth = new int[wds.Length];
        for (int i = 0; i < wds.Length; i++)
        {
            OriginalDepth[i] = wds[i].depth;
        }

        
        // create scale tweener
        m_tweenScale = TweenScale.Begin(tweenTarget.gameObject, 0f, mScale);
        m_tweenScale.method = method;

        m_tweenScale.onFinished = delegate(UITweener tween)
        {
            if (AppMng.Inst.InputMng.checkPressReleaced(base.gameObject)) {
                startScaleOut();
            }
        };

        
        // calculate target scaling
        m_pressed = new Vector3(m_pressed.x * animScale.x, m_pressed.y * animScale.y, m_pressed.z * animScale.z);
        toScale = Vector3.Scale(mScale, m_pressed);
	}


    /// <summary>
    /// Per frame.
    /// </summary>
    void Update()
    {
        // stop when frames were not updated for too long
        if (time_delay != -1 && (Time.time - time_delay) > 0.5f) {
            Stop();
            return;
        }
        time_delay = Time.time;
        
        
        // stop when the target is inactive
        if (!tweenTarget.gameObject.activeSelf) {
            Stop();
            return;
        }

        
        // release detection & terminator.
        if (pushing && AppMng.Inst.InputMng.checkPressReleaced(base.gameObject)) 
        {
            // The exact compare only holds once scale-in has fully reached toScale. Otherwise a
            // shortened return tween is started instead.
            if (tweenTarget.localScale.x == toScale.x)
            {
                // if stop scale-in animation, we can scale out without speed up.
                startScaleOut();
            }
            else
            {
                if (!addSpeed) {
                    // request speed up.
                    m_tweenScale = TweenScale.Begin(tweenTarget.gameObject, duration * ADD_SPEED_RATE, toScale, mScale);
                    // addSpeed stays false here, so the speed-up is retried next frame.
                    if (m_tweenScale == null) return;
                    m_tweenScale.method = method;
                    beginTime = Time.time + (duration * ADD_SPEED_RATE) + 0.1f;

                    m_tweenScale.onFinished = delegate(UITweener tween)
                    {
                        // A return finishing after beginTime is treated as stalled and hard-reset.
                        // An on-time finish goes through startScaleOut, which restores depth.
                        if (Time.time > beginTime) {
                            Stop();
                        } else {
                            startScaleOut(); 
                        }
                    } ;
                    addSpeed = true;    // prevent speeding up again.
                }

            }
        }
        
        // delay press detection.
        if (startTime != -1 && Time.time > startTime)
        {
            startScaleIn();
            startTime = -1;
        }
    }
    
    
    /// <summary>
    /// When re-enabled, ensure the hover/pressed state is still valid.
    /// </summary>
    void OnEnable()
    {
        if (mStarted && mHighlighted)
            OnHover(UICamera.IsHighlighted(gameObject) == true);
    }


    /// <summary>
    /// Reset scale value to the original
    /// </summary>
    void OnDisable()
    {
        if (mStarted && tweenTarget != null)
        {
            TweenScale tws = tweenTarget.GetComponent<TweenScale>();
            if (tws != null)
            {
                tws.scale = mScale;
                tws.enabled = false;
            }
        }
    }


    /// <summary>
    /// Button press detection.
    /// </summary>
    void OnPress(bool isPressed)
	{
        // Press only when Normal
        if (InputMng.IsButtonEnable && this.enabled) {
            
            // start initialize.
            if (!mStarted) {
			    Start();
            }
            
            // pressed
            if (isPressed) {
                pushing = true;

                if (delay == 0) {
                    startScaleIn();
                } else {
                    // start delay timer if not scaling.
                    if (!inScaleIn && !inScaleOut) {
                        startTime = Time.time + delay;
                    }
                }
            }
        }
	}


    /// <summary>
    /// It starts scale-in animation immediately. No delay match.
    /// </summary>
    void startScaleIn()
    {
        if (tweenTarget == null) return;
     
        // start scaling by new TweenScale
        if (!inScaleIn) {
            // This allows exactly one speed-up per scale-in.
            addSpeed = false;
            m_tweenScale = TweenScale.Begin(tweenTarget.gameObject, duration, toScale, mScale);
            if (m_tweenScale == null) return;

            inScaleIn = true;
            inScaleOut = false;
            m_tweenScale.method = method;

            m_tweenScale.onFinished = delegate(UITweener tween)
            {
                // A release before the tween ends is handled by Update. This only covers a release
                // seen at finish time.
                if (AppMng.Inst.InputMng.checkPressReleaced(base.gameObject)) {
                    inScaleIn = false;
                    startScaleOut();
                }
            };

            // graphics depth animation apply
            IncrementDepth();
        }
    }


    /// <summary>
    /// It starts scale-out animation immediately.
    /// </summary>
	public void startScaleOut()
	{
        if (tweenTarget == null) return;
        
        // start scaling by new TweenScale
        if (!inScaleOut ) {
            // If the delay timer is still pending, scale-in never began, so the timer is only
            // cancelled.
            if (startTime == -1) {
                m_tweenScale = TweenScale.Begin(tweenTarget.gameObject, duration * ADD_SPEED_RATE, mScale, toScale);
                if (m_tweenScale == null) {
                    // The raised depth is restored even when no return tween could be created.
                    PopDepth();
                    return;
                }
                inScaleIn = false;
                inScaleOut = true;
                m_tweenScale.method = method;

                m_tweenScale.onFinished = delegate(UITweener tween)
                {
                    inScaleOut = false;
                    PopDepth();
                };
            }
            else
            {
                startTime = -1;
            }
            pushing = false;
            // This blocks Update's speed-up path once scale-out is under way.
            addSpeed = true;
        }
	}


    
    /// <summary>
    /// Animation apply to graphics objects.
    /// </summary>
    private void IncrementDepth()
    {
        if (wds != null) {
            for (int i = 0; i < wds.Length; i++)
            {
                wds[i].depth = OriginalDepth[i] + AddDepth;
            }
        }
    }


    /// <summary>
    /// Restore original graphics depth.
    /// </summary>
    public void PopDepth()
    {
        if (wds != null) {
            for (int i = 0; i < wds.Length; i++)
            {
                wds[i].depth = OriginalDepth[i];
            }
        }
    }


    // Stop Scaling Animation
    public void Stop()
    {
        inScaleIn = false;
        inScaleOut = false;
        pushing = false;
        // This blocks the speed-up path until the next scale-in clears it.
        addSpeed = true;
        time_delay = -1;
        startTime = -1;
		
		if (tweenTarget == null) return;
        // The original scale is applied directly because the tweener is destroyed rather than
        // finished.
        tweenTarget.transform.localScale = mScale;

		TweenScale tws = tweenTarget.GetComponent<TweenScale>();
		if (tws != null) Destroy(tws);		
	}


    /// <summary>
    /// Animation change by GUI IsOver. Nothing to do.
    /// </summary>
    void OnHover (bool isOver)
	{
		return;
	}
}
