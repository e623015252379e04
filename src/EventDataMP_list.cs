/*
 * Reads one event row from an unpacked MessagePack array, taking each of the twenty columns by
 * fixed position and casting the numeric ones to the EventDataMng enums. EventDataMng parses an
 * array of these per event. The name and text columns arrive as UTF-8 byte arrays.
 */
using System;
using System.Text;
using ZALDENEX.Net;

/// <summary>
/// イベント(会話演出)の1行。イベントパックの行を列の順に読む。
/// </summary>
public class EventDataMP_list : IMsgPack
{
	public int Task_ID { get; private set; }
	public EventDataDefine.ETaskType Task_Type { get; private set; }
	public int Char_Name { get; private set; }
	public EventDataDefine.ECharPos Char_Pos { get; private set; }
	public EventDataDefine.ECharDispMode Char_ViewType { get; private set; }
	public EventDataDefine.ECharEffectType Char_Effect { get; private set; }
	public EventDataDefine.ECharPos CharOut_Pos { get; private set; }
	public EventDataDefine.ECharEffectType CharOut_Effect { get; private set; }
	public EventDataDefine.EBgType BG_Type { get; private set; }
	public EventDataDefine.ETalkEfffect Effect_Type { get; private set; }
	public EventDataDefine.EWndDispType Wnd_DispType { get; private set; }
	public EventDataDefine.EWndType Wnd_Type { get; private set; }
	public EventDataDefine.ECharPos Wnd_Hilight { get; private set; }
	public string Wnd_CharName { get; private set; }
	public string Wnd_Text { get; private set; }
	public int Wait_Time { get; private set; }		// ミリ秒
	public int Act_Type { get; private set; }
	public int Act_Time { get; private set; }
	public int Dlg_TaskY { get; private set; }
	public int Dlg_TaskN { get; private set; }

	public void Parse( object[] obj )
	{
		// The column order is fixed: obj needs at least 20 entries, or indexing throws; a nil cell
		// becomes 0 through Convert.ToInt32(null).
		Task_ID = Convert.ToInt32( obj[0] );
		// The enum casts are unchecked, so a number outside an enum's defined members is kept as
		// is.
		Task_Type = (EventDataDefine.ETaskType)Convert.ToInt32( obj[1] );
		Char_Name = Convert.ToInt32( obj[2] );
		Char_Pos = (EventDataDefine.ECharPos)Convert.ToInt32( obj[3] );
		Char_ViewType = (EventDataDefine.ECharDispMode)Convert.ToInt32( obj[4] );
		Char_Effect = (EventDataDefine.ECharEffectType)Convert.ToInt32( obj[5] );
		CharOut_Pos = (EventDataDefine.ECharPos)Convert.ToInt32( obj[6] );
		CharOut_Effect = (EventDataDefine.ECharEffectType)Convert.ToInt32( obj[7] );
		BG_Type = (EventDataDefine.EBgType)Convert.ToInt32( obj[8] );
		Effect_Type = (EventDataDefine.ETalkEfffect)Convert.ToInt32( obj[9] );
		Wnd_DispType = (EventDataDefine.EWndDispType)Convert.ToInt32( obj[10] );
		Wnd_Type = (EventDataDefine.EWndType)Convert.ToInt32( obj[11] );
		Wnd_Hilight = (EventDataDefine.ECharPos)Convert.ToInt32( obj[12] );
		// The text columns go through ToText instead of Convert because they hold raw bytes.
		Wnd_CharName = ToText( obj[13] );
		Wnd_Text = ToText( obj[14] );
		Wait_Time = Convert.ToInt32( obj[15] );
		Act_Type = Convert.ToInt32( obj[16] );
		Act_Time = Convert.ToInt32( obj[17] );
		Dlg_TaskY = Convert.ToInt32( obj[18] );
		Dlg_TaskN = Convert.ToInt32( obj[19] );
	}

	private static string ToText( object value )
	{
		byte[] bytes = value as byte[];
		// Any value that is not a byte array, including nil or a string, becomes empty.
		return bytes != null ? Encoding.UTF8.GetString( bytes ) : string.Empty;
	}
}
