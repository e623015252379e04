/*
 * Shows a group of child animations at a given local position, moved 80 units down, and hides
 * itself once none of them is still playing. Init must run before Play so the Animation list
 * exists. Update acts only while the object is active.
 */
using UnityEngine;

public class MUIDirectionItemPart : MonoBehaviour
{
    private static readonly Vector3 POS_OFS = new Vector3(0, -80, 0);
    private Animation[] m_Anim;
    public void Init()
    {
        m_Anim = transform.GetComponentsInChildren<Animation>();
        Stop();
        gameObject.SetActive(false);
    }

    public void Play(Vector3 pos)
    {
        gameObject.SetActive(true);
        // Example: pos (10, 0, 0) places the object at (10, -80, 0).
        gameObject.transform.localPosition = pos + POS_OFS;
        Play();
    }

    void Start() { }

    void Update()
    {
        // An empty or missing Animation list also makes IsPlay false, so the object hides on its
        // first active frame.
        if (gameObject.activeInHierarchy && !IsPlay())
        {
            Stop();
            gameObject.SetActive(false);
        }
    }
    void Play()
    {
        if (m_Anim != null)
        {
            for (int i = 0; i < m_Anim.Length; i++)
                m_Anim[i].Play();
        }
    }

    void Stop()
    {
        if (m_Anim != null)
        {
            for (int i = 0; i < m_Anim.Length; i++)
                m_Anim[i].Stop();
        }
    }

    bool IsPlay()
    {
        if (m_Anim != null)
        {
            for (int i = 0; i < m_Anim.Length; i++)
            {
                if (m_Anim[i].isPlaying)
                    return true;
            }
        }

        return false;
    }
}
