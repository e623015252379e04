/*
 * Creates an object whose label shows the text. Each click on it raises DidEnter without closing
 * it, so the owner calls Dispose to drop the callback and destroy the object.
 */
using System;
using UnityEngine;

namespace ZALDENEX.Common
{
	/// <summary>
	/// ミッションの確認ウインドウ。メッセージを出し、タップで決定(DidEnter)する。
	/// </summary>
	public class MUIWnd : MonoBehaviour, IDisposable
	{
		public Action DidEnter;
		public string Text { get; private set; }

		public static MUIWnd Open( string text )
		{
			MUIWnd wnd = new GameObject( "MUIWnd" ).AddComponent<MUIWnd>();
			wnd.Text = text;
			wnd.gameObject.AddComponent<UILabel>().text = text;
			return wnd;
		}

		public void Dispose()
		{
			DidEnter = null;
			Destroy( gameObject );
		}

		// NGUI のタップ(ウインドウ全面)で決定
		void OnClick()
		{
			if( DidEnter != null )
			{
				DidEnter();
			}
		}
	}
}
