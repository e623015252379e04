#if UNITY_ANDROID


public class StoreKitEventListenerCreater : UnityEngine.MonoBehaviour
{
    void Awake()
    {
        IABEventListener _eventListener = this.gameObject.GetComponent<IABEventListener>();
        if (_eventListener == null)
        {
            this.gameObject.AddComponent<IABEventListener>();
        }
    }
}



#endif
