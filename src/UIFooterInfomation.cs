/*
 * Shows the server time, converted with GetDateTimeJST, as HH:mm in Label_Time and redraws it
 * every frame; Init must run first to find the labels, and Label_AMPM is only cleared.
 */
using UnityEngine;

public class UIFooterInfomation : MonoBehaviour
{
	private UILabel Label_AMPM;
	private UILabel Label_Time;
	
	public void Init()
	{
		Label_AMPM 		= base.transform.FindChild("Label_AMPM"	).gameObject.GetComponent<UILabel>();
		Label_Time 		= base.transform.FindChild("Label_Time"	).gameObject.GetComponent<UILabel>();
		
		Label_AMPM.text = string.Empty;
		Label_Time.text = string.Empty;
	}
    
    public void SetTime()
    {
        System.DateTime time = ZALDENEX.UnixTimeHelper.GetDateTimeJST( ZALDENEXNetManager.SharedInstance.ServerTime );
        
        SetTime(time.Hour, time.Minute);
    }
    
    public void SetTime(int hour, int minute)
	{
		// Zero-padded 24-hour form, e.g. 9 and 5 give "09:05".
		Label_Time.text = hour.ToString("00") + ":" + minute.ToString("00");
	}
	
    void Start() {
    }
    void Update() {
        SetTime();
    }
}
