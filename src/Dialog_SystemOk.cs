using UnityEngine;
using System;


/// <summary>
/// Okのみのダイアログ.
/// </summary>
public class Dialog_SystemOk : IDialog_System
{
    /// <summary>
    /// Incremented in Open and decremented in OnDestroy, so Exists is true while any dialog opened
    /// through Open has not yet been destroyed.
    /// </summary>
    private static int openCounter = 0;

    public static bool Exists
    {
        get { return openCounter > 0; }
    }

	public static Dialog_SystemOk Open(string message, bool isKey = true, bool isBG = true, bool encoding = true)
	{
        openCounter++;

		// 表面に出てる「ダウンロード中…」を非表示にする.
		// whiteout で真っ白な画面を作る関係上、must の表示がおかしくなるため.
		View_NowLoading.SharedInstance.ForceVisibleOff();

		GameObject original = MCSceneAssets.Load("Common/Dialog/Dialog_SystemOk");

		GameObject dlg = original as GameObject;
		dlg = MonoBehaviour.Instantiate(dlg) as GameObject;

		Dialog_SystemOk content = dlg.AddComponent<Dialog_SystemOk>();
		content.Init(message, isKey, isBG, encoding);

		return content;
	}

    /// <summary>
    /// The isClose flag makes repeated calls harmless: only the first one starts the close
    /// animation.
    /// </summary>
    public override void Dispose()
    {
		if(this.isClose == true)
		{
			return;
		}
		this.isClose = true;

        Dialog_DispAction akAction = this.transform.GetComponent<Dialog_DispAction>();
        akAction.Close();
    }

	public void Init(string message, bool isKey, bool isBG, bool encoding)
	{
		this.Init();

		// Called before the text is set, so the label is prepared for key or plain text first.
		this.InitInternalLabel( isKey );

		this.transform.FindChild ("Root/BackGround").gameObject.SetActive (isBG);

		message = message.Replace("\\n", "\n"); // メッセージ内に、改行変換

		this.InitInternalButton(false);

		// supportEncoding decides whether the label reads markup inside the text; pass false to
		// show the message exactly as given.
		this.Labels ["Label"].supportEncoding = encoding;
        // ローカライズする場合は、ローカライズ対象の文字列に生成する.

        if (isKey == false)
            this.Labels ["Label"].text = message;
        else
        {
            UILocalize local = this.Labels ["Label"].GetComponent<UILocalize>();
            local.key = message;
            local.Localize();
        }

        Dialog_DispAction akAction = this.gameObject.AddComponent<Dialog_DispAction>();
        akAction.Init(this.transform.FindChild("Root/scale").gameObject);
        akAction.DidOpen = () =>
        {
            this.Buttons["Button_Ok"].SetEnable(true);
        };
        akAction.DidClose = () =>
        {
            // System.GCでの.
            this.Destroy();
        };

        // The OK button stays off until DidOpen fires at the end of the open animation.
        this.Buttons ["Button_Ok"].SetEnable (false);

        akAction.Open();
		
	}

	public void Replace(string target, string replace)
	{
		UILabel label = this.transform.Find("Root/scale/Label").GetComponent<UILabel>();
		label.text = label.text.Replace(target, replace);;
	}

	public void Format(params object[] args)
	{
		UILabel label = this.transform.Find("Root/scale/Label").GetComponent<UILabel>();
		UILocalize local = label.GetComponent<UILocalize>();
		
		// Example: label text "{0} left" with args 3 gives the key "3 left", which Localize then
		// resolves.
		local.key = string.Format(label.text, args);	//ローカライズキーに変換
		local.Localize();	//ローカライズ対象文字列に置換
	}

    private void Destroy()
    {
        this.DidOk = null;
        // Unity destroys the object at the end of the frame, so OnDestroyEvent is raised before
        // OnDestroy runs and lowers openCounter.
        Destroy( this.gameObject );
        if (OnDestroyEvent != null)
            OnDestroyEvent();
    }

	public event Action DidOk;
    public event Action OnDestroyEvent;

    public void DidTapOk()
	{
		// Taps that arrive after Dispose has started closing the dialog are ignored.
		if (this.isClose == true) 
		{
			return;
		}
		IsEnableButton = false;
		if(this.DidOk != null)
            DidOk();
	}

    protected override void OnDestroy()
    {
        openCounter--;

        base.OnDestroy();
    }
}
