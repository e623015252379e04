/*
 * Wraps one icon master row as a player avatar, found by row number, template ID or character
 * number. Each lookup builds a new AvatarInfo from the master rows held by ParamManager.
 * GetInfoByNo walks the rows through GetInfoByIdx, so it makes one pass over the table per call.
 */
using ZALDENEX.Net;

/// <summary>
/// アバター(プレイヤーアイコンのキャラクター)。アイコンマスターの1行に対応し、Index はその行番号。
/// No はテンプレートIDの下位24bit(キャラクター番号)で、画像名 "chara01" などに使う。
/// </summary>
public class AvatarInfo
{
	private AvatarInfo( Tm_icon_list tm, int index )
	{
		TemplateID = tm.icon_template_id;
		Startup = tm.startup;
		Index = index;
	}

	public static int GetNum()
	{
		Tm_icon table = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_icon>();
		return table != null ? table.items.Length : 0;
	}

	/// <summary>マスターの行番号から。範囲外なら null。</summary>
	public static AvatarInfo GetInfoByIdx( int idx )
	{
		Tm_icon table = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_icon>();
		if( table == null || idx < 0 || idx >= table.items.Length )
		{
			return null;
		}
		return new AvatarInfo( table.items[idx], idx );
	}

	/// <summary>テンプレートIDから。無ければ null。</summary>
	public static AvatarInfo GetInfoByID( int templateId )
	{
		int index = -1;
		// index starts at -1 and is passed by ref so GetTmIconList can report the row number of
		// the matching row.
		Tm_icon_list tm = ZALDENEXApp.SharedInstance.ParamManager.GetTmIconList( templateId, ref index );
		return tm != null ? new AvatarInfo( tm, index ) : null;
	}

	/// <summary>キャラクター番号から。無ければ null。</summary>
	public static AvatarInfo GetInfoByNo( int no )
	{
		int num = GetNum();
		for( int i = 0; i < num; ++i )
		{
			AvatarInfo info = GetInfoByIdx( i );
			// The first row whose low 24 bits match wins, so later rows with the same number are
			// never returned.
			if( info.No == no )
			{
				return info;
			}
		}
		return null;
	}

	public int TemplateID { get; private set; }
	public int Index { get; private set; }
	/// <summary>初期から選べるか(99 は手に入れるまで一覧に出さない)</summary>
	public int Startup { get; private set; }

	/// <summary>
	/// Masks off the top 8 bits of the template ID. For example, 0x01000003 gives 3, so CharTexName
	/// becomes "chara03".
	/// </summary>
	public int No { get { return TemplateID & 0xFFFFFF; } }

	/// <summary>
	/// Keys use the full template ID as 8 lowercase hex digits. For example, 255 gives
	/// "ICON_NAME_000000ff".
	/// </summary>
	public string Name { get { return Localization.Localize( "ICON_NAME_" + TemplateID.ToString( "x8" ) ); } }
	public string Text { get { return Localization.Localize( "ICON_TEXT_" + TemplateID.ToString( "x8" ) ); } }

	/// <summary>立ち絵のテクスチャ名</summary>
	public string CharTexName { get { return "chara" + No.ToString( "00" ); } }
	/// <summary>顔アイコンのスプライト名</summary>
	public string ThumbTexName { get { return "charaicon" + No.ToString( "00" ); } }
}
