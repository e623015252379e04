/*
 * Builds a three-button system dialog. Open hides the loading indicator, instantiates the prefab
 * and attaches this component, and Init writes the message label and sets each button's caption
 * sprite. All three buttons stay disabled until Dialog_DispAction's open animation finishes.
 * Dispose starts the close animation, and when it ends, Destroy clears the three events and
 * destroys the object. Each DidTapButton method disables the buttons and raises its matching
 * event; closing the dialog is left to the event's handler.
 */
using UnityEngine;
using System;

/// <summary>
/// システムダイアログ（Yes: 一番左ボタン、No: 真中ボタン、Cancel: 一番右のボタン）
/// </summary>
public class Dialog_System3Button : MCView, System.IDisposable
{

		public event Action DidButton0;
		public event Action DidButton1;
		public event Action DidButton2;

        public static Dialog_System3Button Open(string message = "", string button0 = "", string button1 = "", string button2 = "", bool isBG = true)
		{
            // 表面に出てる「ダウンロード中…」を非表示にする.
            // whiteout で真っ白な画面を作る関係上、must の表示がおかしくなるため.
			View_NowLoading.SharedInstance.ForceVisibleOff();

            GameObject original = MCSceneAssets.Load("Common/Dialog/Dialog_System3Button");

            GameObject dlg = original as GameObject;
            dlg = MonoBehaviour.Instantiate(dlg) as GameObject;

            Dialog_System3Button content = dlg.AddComponent<Dialog_System3Button>();
            content.Init(message, button0, button1, button2, isBG);
            return content;
		}

		public virtual void Dispose()
		{
		    Dialog_DispAction akAction = this.transform.GetComponent<Dialog_DispAction>();
            akAction.Close();
		}

		public void Init(string message, string button0, string button1, string button2, bool isBG)
		{
			this.transform.Find("Root/scale/Label").GetComponent<UILabel>().text = message;
			// The button arguments are sprite names for the caption images, not display text.
			this.transform.Find("Root/scale/Button_0/Text_Yes").GetComponent<UISprite>().spriteName = button0;
			this.transform.Find("Root/scale/Button_1/Text_No").GetComponent<UISprite>().spriteName = button1;
			this.transform.Find("Root/scale/Button_2/Text_Cancel").GetComponent<UISprite>().spriteName = button2;
			this.transform.FindChild ("Root/BackGround").gameObject.SetActive (isBG);
			// Buttons are disabled until DidOpen fires, so a tap cannot land while the dialog is
			// still scaling in.
			this.InitInternalButton(false);
			Buttons ["Button_0"].SetEnable (false);
			Buttons ["Button_1"].SetEnable (false);
			Buttons ["Button_2"].SetEnable (false);

		    Dialog_DispAction akAction = this.gameObject.AddComponent<Dialog_DispAction>();
		    // The scale animation targets Root/scale, while Dialog_DispAction fades the panels
		    // under the whole dialog.
		    akAction.Init(this.transform.FindChild("Root/scale").gameObject);
            akAction.DidOpen = () =>
            {
                Buttons["Button_0"].SetEnable(true);
                Buttons["Button_1"].SetEnable(true);
                Buttons["Button_2"].SetEnable(true);
            };
            akAction.DidClose = () =>
            {
                // System.GCでの.
                this.Destroy();
            };
		    akAction.Open();
		}

		private void Destroy()
		{
		    this.DidButton0 = null;
		    this.DidButton1 = null;
		    this.DidButton2 = null;
		    // Runs only from DidClose, after the close animation has finished.
		    Destroy( this.gameObject );
		}

		private void DidTapButton0()
		{
			// Turning the buttons off after the first tap stops a second choice from firing
			// another event.
			IsEnableButton = false;
			if(this.DidButton0 != null)
                DidButton0();
		}

		private void DidTapButton1()
		{
			IsEnableButton = false;
			if(this.DidButton1 != null)
                DidButton1();
		}

		private void DidTapButton2()
		{
			IsEnableButton = false;
			if(this.DidButton2 != null)
                DidButton2();
		}
}
