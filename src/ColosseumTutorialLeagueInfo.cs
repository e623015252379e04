/// <summary>
/// チュートリアル用のリーグ情報. Only the first league can be entered; the player is in none.
/// </summary>
public class ColosseumTutorialLeagueInfo : ColosseumLeagueBase
{
	public ColosseumTutorialLeagueInfo( int index )
	{
		Index		= index;
		NameIndex	= index;
		CondMsg		= Localization.Localize( "COLOSSEUM_LEAGUE_CONDITION_NONE" );
		CondMsg2	= string.Empty;
	}

	public override bool IsJoin()
	{
		return false;
	}

	public override bool IsEntryEnable()
	{
		return Index == 0;
	}
}
