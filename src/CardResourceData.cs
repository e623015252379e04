/// <summary>
/// カード画像のリソース情報。アトラスのファイル名と、種類ごとのスプライト名(空ならファイル名と同じ)。
/// </summary>
public class CardResourceData
{
	private string m_CardName;
	private string m_IconName;

	public string FileName { get; private set; }

	public CardResourceData( string fileName, string cardName, string iconName )
	{
		FileName = fileName;
		m_CardName = cardName;
		m_IconName = iconName;
	}

	/// <summary>アトラス内のスプライト名</summary>
	public string GetSlicedName( CardResourceDefine.ESpriteType type )
	{
		// Only eCard and eIcon have their own names. eSmall, or any other type, gets an empty name
		// and so falls back to FileName.
		string name = ( type == CardResourceDefine.ESpriteType.eCard ) ? m_CardName : ( type == CardResourceDefine.ESpriteType.eIcon ? m_IconName : string.Empty );
		// A null name counts as missing too, so a null cardName yields FileName for eCard.
		return string.IsNullOrEmpty( name ) ? FileName : name;
	}
}
