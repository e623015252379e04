/*
 * Shows or hides the loading_icon sprite child and loops its Animation while it is shown. Init
 * must run first to find the sprite. Mode 1 shows the icon, and 0 or any other value hides it.
 */
using UnityEngine;

public class UILoading : MonoBehaviour
{
    private UISprite m_icon;

    public void Init(int swPlayMode = 0)
    {
        m_icon = this.transform.FindChild("loading_icon").gameObject.GetComponent<UISprite>();

        switch(swPlayMode) {
            case 0: //Disable
               this.Hide();
                break;
            case 1: //Enable
               this.Show();
                break;
            default:
               this.Hide();
                break;
        }
    }

    public void Show()
    {
        m_icon.enabled          = true;
        m_icon.visibleFlag      = 1;
        m_icon.GetComponent<Animation>().Play();
        m_icon.GetComponent<Animation>().wrapMode = WrapMode.Loop;
    }

    public void Hide()
    {
        // Show and Hide both set enabled and visibleFlag, so the two settings always change
        // together.
        m_icon.enabled          = false;
        m_icon.visibleFlag      = 0;
        m_icon.GetComponent<Animation>().Stop();
    }

    // MonoBehaviour methods.
    
    void Start()
    {
        
    }
    
    void Update()
    {
        
    }
}
