/// <summary>
/// デッキ編集画面のカード詳細。名前・レベル・ステータスを出す。
/// </summary>
public class CardDetail : MCView
{
	public void SetDisp( bool disp )
	{
		gameObject.SetActive( disp );
	}

	public void SetCard( CardInfo card )
	{
		// Called even for a null card, which returns right after it.
		InitInternalLabel( false );
		if( card == null )
		{
			return;
		}
		// Assumes BaseCard is set; the null check covers only the card itself.
		Labels["Label_Name"].text	= card.BaseCard.Name;
		// Shown as current/max, for example "26/51".
		Labels["Label_Level"].text	= card.Level.ToString() + "/" + card.LevelMax.ToString();
		Labels["Label_Type"].text	= CardDefine.GetPersonality( card.Personality );
		Labels["Num_Hp"].text		= card.HP.ToString();
		Labels["Num_Mp"].text		= card.MP.ToString();
		Labels["Num_Attack"].text	= card.Atk.ToString();
		Labels["Num_Defence"].text	= card.Def.ToString();
		Labels["Num_Speed"].text	= card.Spd.ToString();
		Labels["Num_Int"].text		= card.Int.ToString();
	}
}
