/*
 * An ability detail window: Open instantiates the prefab, attaches this component and fills the
 * name and detail labels. Closing goes through Dispose, which raises DidClose once and destroys
 * the object.
 */
using System;
using UnityEngine;

/// <summary>
/// アビリティの詳細(名前と説明)を出すウィンドウ。閉じるボタンで閉じて DidClose を呼ぶ。
/// </summary>
public class AbilityInfoWnd : IDialog_System
{
	public event Action DidClose;

	public static AbilityInfoWnd Open( AbilityInfo ability )
	{
		GameObject go = UnityEngine.Object.Instantiate( MCSceneAssets.Load( "Merge/AbilityInfo/AbilityInfoWnd" ) ) as GameObject;
		AbilityInfoWnd wnd = go.AddComponent<AbilityInfoWnd>();
		wnd.Init( ability );
		return wnd;
	}

	private void Init( AbilityInfo ability )
	{
		Init();
		InitInternalLabel( false );
		Labels["Label_Name"].text = ability != null ? ability.Name : string.Empty;
		Labels["Label_Detail"].text = ability != null ? ability.Description : string.Empty;
	}

	// 閉じるボタン
	private void BtnClose_OnClick()
	{
		Dispose();
	}

	public override void Dispose()
	{
		// isClose stops a second Dispose from raising DidClose again or destroying twice.
		if( isClose )
		{
			return;
		}
		isClose = true;
		if( DidClose != null )
		{
			DidClose();
		}
		DidClose = null;
		Destroy( gameObject );
	}
}
