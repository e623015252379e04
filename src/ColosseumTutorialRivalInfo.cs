/// <summary>
/// チュートリアルの対戦相手. PlayerID is the index of its scripted deck.
/// </summary>
public class ColosseumTutorialRivalInfo : ColosseumRivalInfo
{
	public ColosseumTutorialRivalInfo( int index, string name, int rank, int charaId, int attack, int bonusPoint )
		: base( index, index, name, charaId, rank, attack, bonusPoint )
	{
	}
}
