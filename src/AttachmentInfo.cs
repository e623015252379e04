/// <summary>
/// プレゼント・トレードに添える1件。カード1枚か、カクテル(アイテム)とその個数。
/// </summary>
public class AttachmentInfo
{
	/// <summary>
	/// Card form: Num is fixed at 1 and Cocktail stays null, so isCocktail is false.
	/// </summary>
	public AttachmentInfo( CardInfo card )
	{
		Card = card;
		TemplateId = card.BaseCard.TemplateID;
		Num = 1;
	}

	/// <summary>
	/// The count is stored as given; AttachmentMng applies the per-item cap when it adds it.
	/// </summary>
	public AttachmentInfo( CocktailInfo cocktail, int num )
	{
		Cocktail = cocktail;
		TemplateId = cocktail.TemplateID;
		Num = num;
	}

	public CardInfo Card { get; private set; }
	public CocktailInfo Cocktail { get; private set; }
	public int TemplateId { get; private set; }
	/// <summary>個数(カードは常に1)</summary>
	public int Num { get; private set; }

	public bool isCard { get { return Card != null; } }
	public bool isCocktail { get { return Cocktail != null; } }

	/// <summary>同じカクテルを重ねて登録したときの個数の加算</summary>
	public void AddNum( int num )
	{
		Num += num;
	}
}
