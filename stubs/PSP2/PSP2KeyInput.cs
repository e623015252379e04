// Stand-in for the PS Vita key input plug-in (PSP2KeyInput): no Vita is attached, so no key is ever down; it keeps the cursor, layer and block state that the screens set.
using System.Collections.Generic;
using UnityEngine;
using ZALDENEX.PSP2;

public class PSP2KeyInput
{
	/// <summary>Each value is the button's bit in KeyButtonPush.</summary>
	public enum ButtonName
	{
		Circle,
		Cross,
		Triangle,
		Up,
		Down,
		Left,
		Right,
		LeftShoulder,
		RightShoulder,
		CIRCLE = Circle,
	}

	private static PSP2KeyInput ms_Inst;
	private static float ms_BlockUntil;
	private static Stack<PSP2CursorBase> ms_CursorStack = new Stack<PSP2CursorBase>();
	private static Stack<int> ms_LayerStack = new Stack<int>();
	private static UIPSP2KeyMessage ms_InfoBarBackBtnKeyMsg;

	private List<PSP2ObjectBase> m_Objects = new List<PSP2ObjectBase>();

	public static PSP2KeyInput SharedInstance
	{
		get
		{
			if( ms_Inst == null ) {
				ms_Inst = new PSP2KeyInput();
			}
			return ms_Inst;
		}
	}

	public static bool BlockInput { get; set; }

	public static bool IgnoreGetKeyButton { get; set; }

	public static PSP2CursorBase CurrentCursor { get; private set; }

	public static int CurrentLayerID { get; private set; }

	/// <summary>Buttons held now, one bit per ButtonName. No Vita is attached, so none.</summary>
	public static int KeyButtonPush { get { return 0; } }

	/// <summary>True on the frame the button goes down, unless input is blocked or ignored.</summary>
	public static bool GetKeyButtonTrigger( ButtonName button )
	{
		if( BlockInput || IgnoreGetKeyButton || Time.time < ms_BlockUntil ) {
			return false;
		}
		return ( KeyButtonPush & ( 1 << (int)button ) ) != 0;
	}

	/// <summary>
	/// Blocks key input for the given seconds from now; 0 lifts the block. bGlobal false (every
	/// caller) blocks the keys only, not the touch input.
	/// </summary>
	public static void BlockInputFor( float seconds, bool bGlobal )
	{
		ms_BlockUntil = Time.time + seconds;
	}

	public static void SetCurrentCursor( PSP2CursorBase cursor )
	{
		CurrentCursor = cursor;
	}

	public static void PushCurrentCursor()
	{
		ms_CursorStack.Push( CurrentCursor );
	}

	public static void PopCurrentCursor()
	{
		if( ms_CursorStack.Count > 0 ) {
			CurrentCursor = ms_CursorStack.Pop();
		}
	}

	public static void SetCurrentLayerID( int layerID )
	{
		CurrentLayerID = layerID;
	}

	/// <summary>Saves the current layer (and its key guide) until the matching Pop.</summary>
	public static void PushCurrentLayerGuideObject()
	{
		ms_LayerStack.Push( CurrentLayerID );
	}

	public static void PopCurrentLayerGuideObject()
	{
		if( ms_LayerStack.Count > 0 ) {
			CurrentLayerID = ms_LayerStack.Pop();
		}
	}

	/// <summary>Saves both the cursor and the layer, as a dialog takes over the keys.</summary>
	public static void PushCursor()
	{
		PushCurrentCursor();
		PushCurrentLayerGuideObject();
	}

	public static void PopCursor()
	{
		PopCurrentLayerGuideObject();
		PopCurrentCursor();
	}

	/// <summary>The key message of the info bar's back button, made on first use.</summary>
	public static UIPSP2KeyMessage GetInfoBarBackBtnKeyMsg()
	{
		if( ms_InfoBarBackBtnKeyMsg == null ) {
			GameObject go = new GameObject( "InfoBarBackBtn" );
			Object.DontDestroyOnLoad( go );
			ms_InfoBarBackBtnKeyMsg = go.AddComponent<UIPSP2KeyMessage>();
		}
		return ms_InfoBarBackBtnKeyMsg;
	}

	/// <summary>The live cursor with this layer and index, or null.</summary>
	public PSP2CursorBase GetCursor( int layerID, int index )
	{
		foreach( PSP2ObjectBase obj in m_Objects ) {
			PSP2CursorBase cursor = obj as PSP2CursorBase;
			if( cursor != null && cursor.LayerID == layerID && cursor.Index == index ) {
				return cursor;
			}
		}
		return null;
	}

	internal void AddObject( PSP2ObjectBase obj )
	{
		m_Objects.Add( obj );
	}

	internal void RemoveObject( PSP2ObjectBase obj )
	{
		m_Objects.Remove( obj );
	}
}
