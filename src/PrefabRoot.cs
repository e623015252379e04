/// <summary>
/// Resources上のプレハブフォルダと、シーン背景アトラス(アイテムアイコンパックのUIアトラス)のファイル名
/// </summary>
public class PrefabRoot
{
	/// <summary>
	/// Folder names end with a slash, so a file name can be appended directly.
	/// </summary>
	public const string Common			= "Common/";
	public const string Campaign		= "Campaign/";
	public const string EditRoot		= "DeckEdit/";
	public const string MissionTextDir	= "Mission/Text/";
	public const string BoneyardLoc		= "Colosseum/";

	// 背景アトラス
	public const string UIAreanaBG		= "At_ArenaBG";
	/// <summary>
	/// Atlas names have no slash and are used as whole file names.
	/// </summary>
	public const string UIHuntResultBG	= "At_HuntResultBG";
	public const string UIZombieMenuBG	= "At_ZombieMenuBG";
}
