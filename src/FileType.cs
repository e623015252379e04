/// <summary>
/// Two-member enum, numbered from zero: a plain file or an asset.
/// </summary>
public enum FileType
{
	@file = 0,
	asset = 1,
}
