/*
 * Shows a message dialog with no buttons, so the caller must close it through Dispose. Open hides
 * the loading indicator, instantiates the prefab, and Init either sets the label text directly or
 * treats the message as a localization key. Dispose sets m_isClose and plays the close animation
 * once; its end destroys the object. Replace and Format rewrite the label after it opens.
 */
using UnityEngine;
using System;

public class Dialog_SystemNoButton : MCView, System.IDisposable
{
	private bool m_isClose;

	public static Dialog_SystemNoButton Open(string message, bool isKey = true, bool isBG = true)
	{
	    // 表面に出てる「ダウンロード中…」を非表示にする.
	    // whiteout で真っ白な画面を作る関係上、must の表示がおかしくなるため.
	    View_NowLoading.SharedInstance.ForceVisibleOff();

		GameObject original = MCSceneAssets.Load("Common/Dialog/Dialog_SystemNoButton");
		
		GameObject dlg = original as GameObject;
		dlg = MonoBehaviour.Instantiate(dlg) as GameObject;
		
		Dialog_SystemNoButton content = dlg.AddComponent<Dialog_SystemNoButton>();
		content.Init(message, isKey, isBG);
		return content;
	}

	public virtual void Dispose()
	{
		// Calls after the first return here, so the close animation is never restarted.
		if (isClose == true) 
		{
			return;
		}
		m_isClose = true;

		Dialog_DispAction akAction = this.transform.GetComponent<Dialog_DispAction>();
        akAction.Close();
	}

	public void Init(string message, bool isKey, bool isBG)
	{
		this.transform.FindChild ("Root/BackGround").gameObject.SetActive (isBG);
		// The two characters backslash and n are turned into a real line break; in the key path
		// this changes the key itself.
		message = message.Replace("\\n", "\n");         // メッセージ内に、改行変換

		this.InitInternalButton(false);

		if (isKey == false) 
		{
			this.transform.Find("Root/scale/Label").GetComponent<UILabel>().text = message;
		}
		else 
		{
			this.InitInternalLabel(true);
			UILocalize local = this.transform.Find("Root/scale/Label").GetComponent<UILocalize>();
			local.key = message;
			local.Localize();
		}

        Dialog_DispAction akAction = this.gameObject.AddComponent<Dialog_DispAction>();
        akAction.Init(this.transform.FindChild("Root/scale").gameObject);
        akAction.DidClose = () =>
        {
            // System.GCでの.
            this.Destroy();
        };
		akAction.Open();
	}
	public void Replace(string target, string replace)
	{
		UILabel label = this.transform.Find("Root/scale/Label").GetComponent<UILabel>();
		label.text = label.text.Replace(target, replace);;
	}
	
	public void Format(object arg1, object arg2 = null, object arg3 = null)
	{
		UILabel label = this.transform.Find("Root/scale/Label").GetComponent<UILabel>();
		UILocalize local = label.GetComponent<UILocalize>();
		
		// The case is picked by the first non-null argument from the end. For example, arg2 null
		// with arg3 set still uses the three-argument format, with null in place of {1}.
		if (arg3 != null)
			local.key = string.Format(label.text, arg1, arg2, arg3);
		else if (arg2 != null)
			local.key = string.Format(label.text, arg1, arg2);
		else
			local.key = string.Format(label.text, arg1);
		
		local.Localize();
	}

	private void Destroy()
	{
		Destroy (this.gameObject);
	}

	public bool isClose
	{
		get
		{
			return m_isClose;
		}
	}
}
