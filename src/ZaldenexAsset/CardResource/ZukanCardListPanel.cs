/*
 * Builds one page of the collection list. Init reads the page's data, then finds the child Card01,
 * Card02 and so on for each card and initialises it with the card of the same in-page number.
 * Apply and SetValid pass through to every card.
 */
using UnityEngine;
using App;

namespace ZaldenexAsset.CardResource
{
	/// <summary>
	/// 図鑑のカード一覧の1ページ。子の "Card01" から順に、ページ内番号(collection_index)1 からのカードを置く。
	/// Page は表示上の並び(Nomble)、Info はデータのページ。
	/// </summary>
	public class ZukanCardListPanel : MonoBehaviour
	{
		private ZukanCard[] m_Cards = new ZukanCard[0];

		public int Page { get; set; }
		public PlayerCollectionPageInfo Info { get; private set; }

		public void Init( int dataPage, UIAtlas silhouetteAtlas )
		{
			Info = GameMng.Inst.PlayerInfo.Collection.GetPage( dataPage );
			m_Cards = new ZukanCard[Info.TotalCardNum];
			for( int i = 0; i < m_Cards.Length; ++i )
			{
				// The number has two digits and starts at 1 (i + 1), so the tenth card uses the
				// child Card10.
				m_Cards[i] = transform.FindChild( "Card" + ( i + 1 ).ToString( "00" ) ).GetComponent<ZukanCard>();
				m_Cards[i].Init( Info.GetCard( i + 1 ), silhouetteAtlas );
			}
		}

		/// <summary>取得済みカードの画像を読み込む(各カード1回だけ)</summary>
		public void Apply()
		{
			foreach( ZukanCard card in m_Cards )
			{
				card.Apply();
			}
		}

		/// <summary>表示中とその隣のページだけカードを出す</summary>
		public void SetValid( bool valid )
		{
			foreach( ZukanCard card in m_Cards )
			{
				card.gameObject.SetActive( valid );
			}
		}
	}
}
