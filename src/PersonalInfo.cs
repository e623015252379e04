/*
 * Copies the player ID, icon and level from the status reply and decodes the name once at
 * construction. All properties are read-only after that.
 */
using ZALDENEX.Net;

/// <summary>
/// プレイヤーのプロフィール(RocPlayerStatus から)。名前は UTF-8 の Base64 で届く。
/// </summary>
public class PersonalInfo
{
	public PersonalInfo( RocPlayerStatus roc )
	{
		PlayerId = roc.PlayerId;
		PlayerName = ZALDENEXNetAPI.UTF8Base64ToString( roc.PlayerName );
		IconId = roc.PlayerIcon;
		Level = roc.Level;
	}

	public int PlayerId { get; private set; }
	public string PlayerName { get; private set; }
	public int IconId { get; private set; }
	public int Level { get; private set; }
}
