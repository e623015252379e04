/*
 * Turns a single-finger drag into yaw and pitch for a 3D camera on every frame. Update first reads
 * the touches and follows one finger by its id. Each frame's movement of that finger becomes a
 * scaled delta, which is smoothed over a 12-frame ring buffer; when no finger is followed, the
 * smoothed value decays instead. That value becomes per-frame rotation steps, which ApplyToCamera
 * adds to the stored angles before clamping pitch and writing the camera's angles with the
 * vibration offset added. Touches over the named slider and button colliders do not move the
 * camera.
 */
using UnityEngine;

public class DS_HuntFieldViewerInput : MonoBehaviour
{
    /// <summary>
    /// Length of the ring buffer m_MoveValueLog. The average always divides by this count, and the
    /// buffer is zeroed when a drag starts, so a new drag ramps up over 12 frames.
    /// </summary>
    private const int MOVE_VALUE_LOG_NUM = 12; // 12フレーム間を平均する
    private const float SENSITIVITY_X = 5f;

    private const float SENSITIVITY_Y = 5f;
    /// <summary>
    /// Per-frame decay of the smoothed movement while no finger is followed, which gives the camera
    /// inertia: after 10 idle frames about 0.9^10 ≈ 0.35 of the last average remains.
    /// </summary>
    private const float MOVE_ATTENUATION_RATE = 0.9f;

    /// <summary>
    /// Converts smoothed touch movement into degrees per frame; the result is also multiplied by
    /// NGUIUtilAspectCheck.GetScale().
    /// </summary>
    private const float TOUCH_TO_REAL_RATE = .15f;

    // タッチ入力情報上限.
    private const float VALID_MOVE_VALUE = 300.0f;

    // 移動量に掛けるスケール.
    private const float MIN_SCALE = 0.3f;

    /// <summary>
    /// Pitch limits in degrees. rotationY is clamped to this range before it is negated into the
    /// camera's x angle.
    /// </summary>
    private const float MINIMUM_Y = -60f;
    private const float MAXIMUM_Y = 60f;

    //--- Value ---
    private int m_FingerId = -1;
    /// <summary>
    /// Screen positions of the followed finger in this frame and the previous one. Both are set to
    /// the same position when a finger is picked up, so the first delta is zero.
    /// </summary>
    private Vector2 m_CurrPos = new Vector2(0.0f, 0.0f);
    private Vector2 m_PrePos = new Vector2(0.0f, 0.0f);

    /// <summary>
    /// Angles last applied to the camera, without vibration. Yaw is read back from here every
    /// frame, so the shake never builds up in it.
    /// </summary>
    private Vector3 m_LocalEulerAngles = new Vector3();

    private Vibrate m_CameraVibrate = new Vibrate();

    // PC用.
    private float m_AddRotX = 0;
    /// <summary>
    /// Rotation steps in degrees for this frame, set at the end of GetScrollFromInputTouch and used
    /// by ApplyToCamera.
    /// </summary>
    private float m_AddRotY = 0;
    private Vector2 m_MoveValue = new Vector2(0f, 0f);
    private Vector2 m_MoveValueAverage = new Vector2(0f, 0f);
    /// <summary>
    /// Ring buffer of the last 12 scaled deltas. m_MoveValueLogCount is the next slot to write and
    /// wraps back to 0.
    /// </summary>
    private Vector2[] m_MoveValueLog = new Vector2[MOVE_VALUE_LOG_NUM];
    private int m_MoveValueLogCount = 0;

    // PSP2用.
    readonly ZALDENEX.Hunt.InputScrollForHunt m_scrollPSP2 = new ZALDENEX.Hunt.InputScrollForHunt();

    /// <summary>
    /// Pitch builds up here and is kept within MINIMUM_Y..MAXIMUM_Y. rotationX, by contrast, is
    /// rebuilt every frame from the stored yaw.
    /// </summary>
    private float rotationY = 0F;
    private float rotationX = 0F;

    [SerializeField]
    private Camera _3DCamera = null;
    // タッチの入力が無効か(DSカードが白い場合など、カメラがブれる場合の対応)
    private bool m_InputInvalid = false;

    // Use this for initialization
    private void Start()
    {
    }

    /// <summary>
    /// Input is read before the camera is updated, so the rotation steps used come from the current
    /// frame.
    /// </summary>
    private void Update()
    {
        // 上下左右とカメラベクトル取得
        GetScrollFromInputTouch();

        // 3Dカメラに実際に反映.
        ApplyToCamera();
    }

    /// <summary>
    /// 画面スクロール情報の取得（タッチ操作・マウス操作）
    /// </summary>
    private void GetScrollFromInputTouch()
    {
        // 入力が無効な場合は入力情報をクリアする(タッチ中に入力が無効になった場合など)
        if (m_InputInvalid) {
            // Dropping the id sends this frame into the pick-up branch below.
            this.m_FingerId = -1;
        }

        // 操作中の場合.
        if (m_FingerId != -1) {
            // Set when the followed touch ends or is canceled; its last movement is still recorded
            // for this frame.
            bool isEnd = false; // 操作が終わったら true.

            // 同じ fingerId が存在するか探す.
            if (Input.touchCount > 0) {
                bool isFindSameFinger = false;
                int fingerIndex;
                for (fingerIndex = 0; fingerIndex < Input.touchCount; ++fingerIndex) {
                    Touch tTouch = Input.GetTouch(fingerIndex);
                    if (m_FingerId == tTouch.fingerId) {
                        isFindSameFinger = true;
                        break;
                    }
                }

                // 余計な追加操作は無効にする
                if (isFindSameFinger) {
                    // With exactly one touch, that touch is the followed finger. If it is now over
                    // a slider or button, following stops so the UI control gets the drag.
                    Touch tZeroTouch = Input.GetTouch(0);
                    Ray tRay = UICamera.currentCamera.ScreenPointToRay(tZeroTouch.position);
                    if(Input.touchCount == 1 && IsCursorOnButton(tRay)) {
                        isFindSameFinger = false;
                    }
                }

                if (isFindSameFinger) {
                    // fingerIndex still holds the matching index, because the search loop breaks
                    // on the match.
                    Touch tTouch = Input.GetTouch(fingerIndex);
                    switch (tTouch.phase) {
                        case TouchPhase.Ended :
                        case TouchPhase.Canceled :
                            isEnd = true;
                            m_PrePos = m_CurrPos;
                            m_CurrPos = tTouch.position;
                            break;
                        default :
                            m_PrePos = m_CurrPos;
                            m_CurrPos = tTouch.position;
                            break;
                    }
                }
                else {
                    // touch情報中に無いので終る.
                    this.m_FingerId = -1;
                }
            }
            else {
                // touch情報がないので終る
                this.m_FingerId = -1;
            }

            // The delta is previous minus current, so a drag to the right gives a negative x. A
            // jump over 300 pixels is dropped as zero. Example: 10 px to the right gives (-10, 0)
            // * 0.3 = (-3, 0).
            if (this.m_FingerId != -1 || isEnd) {
                this.m_MoveValue = (m_PrePos - m_CurrPos);
                // 無効値の対応
                if (m_MoveValue.magnitude > VALID_MOVE_VALUE) {
                    this.m_MoveValue = Vector2.zero;
                }

                // スケールを戻す
                m_MoveValue *= MIN_SCALE;
            }
            else {
                this.m_MoveValue = Vector2.zero;
            }

            // 平均計算.
            m_MoveValueLog[m_MoveValueLogCount] = m_MoveValue;
            m_MoveValueLogCount++;
            m_MoveValueLogCount %= MOVE_VALUE_LOG_NUM;

            m_MoveValueAverage = Vector2.zero;
            for (int i = 0; i < MOVE_VALUE_LOG_NUM; ++i) {
                m_MoveValueAverage += m_MoveValueLog[i];
            }
            m_MoveValueAverage.x /= (float)MOVE_VALUE_LOG_NUM;
            m_MoveValueAverage.y /= (float)MOVE_VALUE_LOG_NUM;
        }
        else {
            // 操作対象の fingerId を探す.
            for (int fingerIndex = 0; fingerIndex < Input.touchCount; ++fingerIndex) {
                Touch tTouch = Input.GetTouch(fingerIndex);
                Ray tRay = UICamera.currentCamera.ScreenPointToRay(tTouch.position);
                if(IsCursorOnButton(tRay)) {
                    continue;
                }

                switch (tTouch.phase) {
                    // 操作開始.
                    case TouchPhase.Began :
                    case TouchPhase.Moved :
                    case TouchPhase.Stationary :
                        this.m_CurrPos = tTouch.position;
                        this.m_PrePos = tTouch.position;
                        this.m_FingerId = tTouch.fingerId;
                        for (int i = 0; i < MOVE_VALUE_LOG_NUM; ++i) {
                            m_MoveValueLog[i] = Vector2.zero;
                        }
                        break;
                }

                // 操作対象の指が見つかったので、処理を抜ける.
                if (this.m_FingerId != -1) {
                    break;
                }
            }

            // 減衰
            m_MoveValueAverage.Scale(new Vector2(MOVE_ATTENUATION_RATE, MOVE_ATTENUATION_RATE));
        }

        // Negated, so an average of (-0.25, 0) gives m_AddRotX = 0.25 * 0.15 * GetScale(), which
        // is 0.0375 times the scale.
        this.m_AddRotX = -m_MoveValueAverage.x * TOUCH_TO_REAL_RATE * NGUIUtilAspectCheck.GetScale();
        this.m_AddRotY = -m_MoveValueAverage.y * TOUCH_TO_REAL_RATE * NGUIUtilAspectCheck.GetScale();
    }

    /// <summary>
    /// カーソルが当っているのがボタンかどうかチェックする
    /// </summary>
    private bool IsCursorOnButton(Ray ray)
    {
        RaycastHit tHit = new RaycastHit();
        bool ret = false;
    
        // Only the first collider hit counts, and it is matched by its GameObject name, not its
        // tag. Any other hit, or no hit, returns false.
        if (Physics.Raycast(ray, out tHit)) {
            GameObject tGameObjTmp = tHit.collider.gameObject;
            string strTagName = tGameObjTmp.name;
            switch (strTagName) {
            case "Slider":
            case "PopupList":
            case "SliderButton":
            case "Button_Fog":
                ret = true;
                break;
            }
        }

        return ret;
    }
    /// <summary>
    /// 画面スクロール情報の取得（PSP2操作用）
    /// </summary>
    private void GetScrollFromInputPSP2()
    {
    }

    /// <summary>
    /// 3Dカメラに実際に反映.
    /// </summary>
    private void ApplyToCamera()
    {
        // The reverse setting flips the sign of both rotation steps.
        if (ZALDENEXApp.SharedInstance.LocalData.Config.Scope == GameDefine.EConfigScope.eReverse ) {
            // Yaw is rebuilt from the last applied yaw and is neither wrapped nor clamped.
            rotationX = m_LocalEulerAngles.y - m_AddRotX;
            rotationY -= m_AddRotY;
        }
        else {
            rotationX = m_LocalEulerAngles.y + m_AddRotX;
            rotationY += m_AddRotY;
        }

        this.rotationY = Mathf.Clamp(rotationY, MINIMUM_Y, MAXIMUM_Y);

        // rotationY is stored with the opposite sign of the camera's x angle; the z angle is
        // always 0.
        m_LocalEulerAngles = new Vector3(-rotationY, rotationX, 0);

        // The vibration offset is added only to the value written to the transform, never to
        // m_LocalEulerAngles.
        _3DCamera.gameObject.transform.localEulerAngles = m_LocalEulerAngles + m_CameraVibrate.Shake;
    }
}
