using UnityEngine;
using ZALDENEX;
using ZALDENEX.Net;

/// <summary>
/// The scripted battle decks the card battle can play against. Load reads the table shipped with
/// the app (Resources "Battle/TutorialBattleDeck", a MessagePack array of rows); without the
/// asset the table is empty.
/// </summary>
public class BattleMng
{
	private const string DECK_RESOURCE = "Battle/TutorialBattleDeck";
	/// <summary>フィールドで戦うオリバーの行(コロシアムの5人の後)</summary>
	public const int OLIVER_DECK = 5;

	private TutorialBattleDeck_list[] m_DeckList = new TutorialBattleDeck_list[0];

	public void Load()
	{
		TextAsset asset = Resources.Load( DECK_RESOURCE, typeof(TextAsset) ) as TextAsset;
		TutorialBattleDeck_list[] list = ( asset == null ) ? null : MsgPackHelper.ParseArrayList<TutorialBattleDeck_list>( MsgPackHelper.Unpack( asset.bytes ) );
		m_DeckList = ( list == null ) ? new TutorialBattleDeck_list[0] : list;
	}

	public int DeckNum { get { return m_DeckList.Length; } }

	/// <summary>null outside the table</summary>
	public TutorialBattleDeck_list GetDeck( int idx )
	{
		if( idx < 0 || idx >= m_DeckList.Length )
		{
			return null;
		}
		return m_DeckList[idx];
	}
}
