/*
 * Holds one owned icon copied from a server record. The constructor is private, so CreateIcon is
 * the only way to build one.
 */
using ZALDENEX.Net;

/// <summary>
/// 所持しているプレイヤーアイコン(アバター)1つ
/// </summary>
public class IconInfo
{
	private IconInfo( int iconTemplateId, int isNew )
	{
		IconTemplateId = iconTemplateId;
		IsNew = isNew;
	}

	public static IconInfo CreateIcon( RocIcon rocIcon )
	{
		return new IconInfo( rocIcon.IconTemplateId, rocIcon.IsNew );
	}

	public int IconTemplateId { get; private set; }

	/// <summary>0 以外なら一度も設定していない新着アイコン</summary>
	public int IsNew { get; private set; }
}
