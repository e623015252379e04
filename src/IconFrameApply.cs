/*
 * Shows or hides this object's frame sprite by setting its alpha to 1 or 0, looking up the
 * UISprite on first use.
 */
using UnityEngine;

public class IconFrameApply : MonoBehaviour {
    private UISprite m_Frame = null;
    private readonly float DISABLE = 0.0f;
    private readonly float ENABLE = 1.0f;
    
    public void SwitchDisp(bool isDisp) {
        if(m_Frame == null)
            m_Frame = this.gameObject.GetComponent<UISprite>();
        m_Frame.alpha = isDisp ? ENABLE : DISABLE;
    }
}
