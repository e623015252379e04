/*
 * Drives the sort and filter buttons above the equipment list. Each button opens a window prefab
 * and disables both buttons while it is open. It also saves the input cursor and restores it when
 * the window is chosen from or closed. A choice updates the button's label sprite through a
 * localization key and is passed on through DidSort or DidFilter. Choosing the same filter again
 * only closes the window.
 */
using UnityEngine;
using System;

public class UIEquipSortButton : MCView 
{
	const string BUTTON_Filter	= "Button_Filter";
	const string BUTTON_Sort	= "Button_Sort";

	/// <summary>
	/// Receives the chosen index from the sort window.
	/// </summary>
	public Action<int> DidSort = null;
	public Action<int> DidFilter = null;

	[SerializeField]
	private UISprite _spriteSort = null;
	[SerializeField]
	private UISprite _spriteFilter = null;

	[SerializeField]
	EquipDefine.EFilterType[] _IsHideFilters = new EquipDefine.EFilterType[0];
	/// <summary>
	/// Starts at 100, so the first filter choice is always reported unless its index is 100.
	/// </summary>
	private int m_lastSelectedFilter = 100;
	//--- Method

	public void Init()
	{
		InitInternalLabel(false);
		InitInternalButton(false);
		InitInternalSprite();

		// Both buttons start enabled.
		SetEnableButton(true);
	}

	//---
	private void Start()
	{
		
	}
	
	//---
	private void Update()
	{}

	// ボタンの有効・無効化
	private void SetEnableButton(bool isEnabled = false)
	{
		Buttons[BUTTON_Filter].SetEnable(isEnabled);
		Buttons[BUTTON_Sort].SetEnable(isEnabled);
	}

	//---
	private void OpenSortWindow()
	{
		// Both buttons stay disabled until the window calls one of the handlers below.
		SetEnableButton(false);

		//--- Input
		PSP2KeyInput.PushCurrentCursor();

		//--- Window
		var wm = Instantiate(MCSceneAssets.Load("Equip/Window/UIEquipSort")) as GameObject;
		// The sort window is expected to carry a UIEquipSortWindow component; the filter window
		// below is read the same way.
		var com = wm.GetComponent<UIEquipSortWindow>();

		com.Init();
		// Assigned with =, so any earlier DidEnter handler on this window is replaced.
		com.DidEnter = (selectedIndex) => {
			// 終了時
			SetEnableButton(true);

			// Example: index 2 sets the key "TEX_GEAR_SORT_002".
			SafeSetSprite(ref _spriteSort, GetSortKey(selectedIndex));

			// Restores the cursor saved when the window opened.
			PSP2KeyInput.PopCurrentCursor();
			if (DidSort != null) DidSort(selectedIndex);
		};
		// Closing also disposes the window and restores the saved cursor.
		com.DidClose += () => {
			// 閉じたとき
			SetEnableButton(true);

			com.Dispose();
			PSP2KeyInput.PopCurrentCursor();
		};
	}

	//---
	private void OpenFilterWindow()
	{
		SetEnableButton(false);

		//--- Input
		PSP2KeyInput.PushCurrentCursor();

		//--- Window
		var wm = Instantiate(MCSceneAssets.Load("Equip/Window/UIEquipFilter")) as GameObject;
		var com = wm.GetComponent<UIEquipSortWindow>();

		// Filter types listed in _IsHideFilters are hidden in the window.
		com.Init(_IsHideFilters);
		com.DidEnter = (selectedIndex) => {

			// A repeated choice calls the close handler instead, so DidFilter is not called.
			if (m_lastSelectedFilter == selectedIndex)
			{
				// 以前のボタンと同じなら何もしない
				com.DidClose();
				return;
			}

			// 終了時
			SetEnableButton(true);

			SafeSetSprite(ref _spriteFilter, GetFilterKey(selectedIndex));

			PSP2KeyInput.PopCurrentCursor();
			if (DidFilter != null) DidFilter(selectedIndex);

			// Saved last, so it changes only when a new filter has been reported.
			m_lastSelectedFilter = selectedIndex;
		};
		com.DidClose += () => {
			// 閉じたとき
			SetEnableButton(true);

			com.Dispose();
			PSP2KeyInput.PopCurrentCursor();
		};
	}

	private void SafeSetSprite(ref UISprite sprite, string key)
	{
		// A sprite that was not assigned is skipped.
		if (sprite == null) return;

		var localize = sprite.GetComponent<UILocalize>();
		// A UILocalize component is added if missing, so the key can always be applied.
		if (localize == null) localize = sprite.gameObject.AddComponent<UILocalize>();
		localize.key = key;

		// Resizes the sprite to the new image's pixel size.
		localize.Localize();
		sprite.MakePixelPerfect();
	}

	private string GetFilterKey(int index) { return "TEX_GEAR_FILTER_" + index.ToString("000"); }
	private string GetSortKey(int index)   { return "TEX_GEAR_SORT_"   + index.ToString("000"); }

	//--- 

	private void OnButtonSort()
	{
		OpenSortWindow();
	}

	private void OnButtonFilter()
	{
		OpenFilterWindow();
	}
}
