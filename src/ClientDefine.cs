/*
 * Central table of storage paths and constants. Each directory path is a computed property that
 * joins an MCSystem base directory with a fixed numbered subfolder on every read. Only the save
 * data path uses the permanent directory; all the others use the caches directory. The key
 * strings, the mask, the address pattern and the timeout are fixed readonly values.
 */
using MeldavelMC.Unity;

public static class ClientDefine
{
    public static string SaveDataDirectoryPath { get { return MCSystem.PermanentDirectoryPath + "/000/"; } }

    public static readonly string KeyAccountState = "daltalor.ZALDENEX_oewqbcdil";
    public static string ParameterDirectoryPath { get { return MCSystem.CachesDirectoryPath + "/001/"; } }

    /// <summary>
    /// Unlike the other directory paths this one has no trailing slash, so a caller must add the
    /// separator before a file name.
    /// </summary>
    public static string CardDirectoryPath { get { return MCSystem.CachesDirectoryPath + "/002"; } }

    public static readonly string KeyAccountID = "daltalor.ZALDENEX_pwadluaas";

    public static string LocalizeDirectoryPath { get { return MCSystem.CachesDirectoryPath + "/005/"; } }
    public static string EventDirectoryPath { get { return MCSystem.CachesDirectoryPath + "/009/"; } }
    public static string MapDirectoryPath { get { return MCSystem.CachesDirectoryPath + "/010/"; } }

    public static string ItemIconDirectoryPath { get { return MCSystem.CachesDirectoryPath + "/011/"; } }

    public static string ModelDirectoryPath { get { return MCSystem.CachesDirectoryPath + "/012/"; } }

    public static string MovieDirectoryPath { get { return MCSystem.CachesDirectoryPath + "/013/"; } }

    public static string BattleEffectDirectoryPath { get { return MCSystem.CachesDirectoryPath + "/014/"; } }

    public static string CharaDirectoryPath { get { return MCSystem.CachesDirectoryPath + "/015/"; } }

    public static string CharaIconDirectoryPath { get { return MCSystem.CachesDirectoryPath + "/016/"; } }

    public static string SilhouetteIconDirectoryPath { get { return MCSystem.CachesDirectoryPath + "/018/"; } }

    public static string AttributeIconDirectoryPath { get { return MCSystem.CachesDirectoryPath + "/019/"; } }

	public static string BannerDirectoryPath { get { return MCSystem.CachesDirectoryPath + "/020/"; } }
	
	public static readonly ulong MASK_PLAYER_TEMPLATE_ID = 0xF000000000000000;

    public static string VersionDirectoryPath { get { return MCSystem.CachesDirectoryPath + "/099/"; } }

	/// <summary>
	/// Accepts a local part of word characters, hyphens and dots. After the @ comes either a
	/// bracketed dotted-number prefix or dot-terminated name labels, then two to four letters or
	/// one to three digits, with an optional closing bracket.
	/// </summary>
	public static readonly string MAIL_ADRESS_REGEX_STR = @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";

	public static readonly int RESUME_TIMEOUT_HOUR = 3;

}
