using UnityEngine;
using System;
using ZALDENEX.Net;

namespace UIDefine
{
	/// <summary>
	/// One coin product of the shop list: coins, price and the bonus mark. A tap starts the
	/// purchase of its SKU (the store shows its own confirmation).
	/// </summary>
	public class ListItem_PayCoin : MonoBehaviour
	{
		[SerializeField]
		private UILabel m_LabelCoin;
		[SerializeField]
		private UILabel m_LabelPrice;
		[SerializeField]
		private UILabel m_LabelCoinBonus;

		private IabSkuDetails m_Detail;
		private Action<IabSkuDetails> m_RequestPaymentStart;

		public void Init( int index, IabSkuDetails detail, Action<IabSkuDetails> requestPaymentStart, Action didCancelledDialog )
		{
			// The grid sorts by name, so the name keeps the product order.
			gameObject.name = index.ToString( "000" );
			m_Detail = detail;
			m_RequestPaymentStart = requestPaymentStart;

			UIButtonMessage msg = GetComponent<UIButtonMessage>();
			msg.target = gameObject;
			msg.functionName = "OnTapItem";

			Tm_android_shop_list_list info = Array.Find( Purchase_Android.GetGoogleInfoList(), i => PurchaseBase.GetProductID( i.android_id ) == detail.Sku );
			m_LabelCoin.text = info != null ? info.coin.ToString() : string.Empty;
			// The shop row's price in yen, as the screen shows its totals.
			m_LabelPrice.text = info != null ? string.Format( "￥{0:n0}", info.price ) : detail.PriceValue_;
			setLabelCoinBonus();
		}

		/// <summary>
		/// The bonus mark is shown while the coin bonus event has uses left.
		/// </summary>
		public void setLabelCoinBonus()
		{
			bool active = GameMng.Inst.PlayerInfo.CoinBonusEvent.isBonusEventCoinActive;
			m_LabelCoinBonus.gameObject.SetActive( active );
			if( active ) m_LabelCoinBonus.text = Localization.Localize( "PAY_BONUS_EVENT_02" );
		}

		void OnTapItem()
		{
			m_RequestPaymentStart( m_Detail );
		}
	}
}
