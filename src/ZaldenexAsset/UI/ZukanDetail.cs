/*
 * Fills the detail view from one collection card and reuses the list's small card sprite, hiding
 * the image when none is given. The card's page is kept for returning to the list. BtnCard hands
 * the shown sprite to the scene's PhotoFrame.
 */
using UnityEngine;
using App;

namespace ZaldenexAsset.UI
{
	/// <summary>
	/// 図鑑のカード詳細。一覧で読み込み済みの小さいカード画像を使い、番号・名前・入手場所・登録日を出す。
	/// カードを押すとフォトフレームに飾る。
	/// </summary>
	public class ZukanDetail : MonoBehaviour
	{
		[SerializeField]
		private UISprite m_CardSprite = null;
		[SerializeField]
		private UILabel m_NumberLabel = null;
		[SerializeField]
		private UILabel m_NameLabel = null;
		[SerializeField]
		private UILabel m_PlaceLabel = null;
		[SerializeField]
		private UILabel m_DateLabel = null;

		private PlayerCollectionCardInfo m_Info;

		public void Init()
		{
			m_Info = null;
			m_CardSprite.gameObject.SetActive( false );
		}

		public void Set( PlayerCollectionCardInfo info, UISprite smallSprite )
		{
			m_Info = info;
			m_CardSprite.gameObject.SetActive( smallSprite != null );
			if( smallSprite != null )
			{
				m_CardSprite.atlas = smallSprite.atlas;
				m_CardSprite.spriteName = smallSprite.spriteName;
			}
			// Shows the low 24 bits of the template id as six lower-case hex digits; 0x12000ABC
			// gives NO.000abc.
			m_NumberLabel.text = "NO." + ( info.BaseCardData.TemplateID & 0xFFFFFF ).ToString( "x6" );
			m_NameLabel.text = info.BaseCardData.Name;
			m_PlaceLabel.text = info.BaseCardData.HuntStageName;
			// The register date is in unix seconds and is shown as its Japan-time date.
			m_DateLabel.text = ZALDENEX.UnixTimeHelper.GetDateTimeJST( info.RegisterDate ).ToString( "yyyy/MM/dd" );
		}

		/// <summary>戻り先のカード一覧のページ(データのページ)</summary>
		public int GetReturnPage()
		{
			return m_Info.Page;
		}

		void BtnCard()
		{
			PhotoFrame frame = FindObjectOfType<PhotoFrame>();
			frame.DispCard( m_CardSprite );
		}
	}
}
