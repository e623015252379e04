/// <summary>
/// カード画像リソースの定義
/// </summary>
public class CardResourceDefine
{
	/// <summary>カード画像の種類(カード全体・アイコン・小サイズ)</summary>
	public enum ESpriteType
	{
		eCard,
		eIcon,
		eSmall,
	}
}
