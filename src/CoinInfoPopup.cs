using UnityEngine;
using ZALDENEX.Net;

namespace UIDefine
{
	/// <summary>
	/// Pop-up with the player's coin balance and the days of coins still held back for later delivery
	/// (COIN_GET_DEPOSIT_LIST, asked when it opens). Only one may be open; Exists tells the shop whether one is.
	/// </summary>
	public class CoinInfoPopup : MonoBehaviour
	{
		[SerializeField]
		private UILabel m_LabelCoin;
		[SerializeField]
		private UILabel m_LabelDeposit;

		public static bool Exists { get; private set; }

		void Awake()
		{
			Exists = true;
			UIButtonMessage msg = transform.FindChild( "Button_Close" ).gameObject.GetComponent<UIButtonMessage>();
			msg.target = gameObject;
			msg.functionName = "OnTapClose";
		}

		void Start()
		{
			ZALDENEXNetAPI.Send( NetCommand.REQ_API_COIN_GET_DEPOSIT_LIST.ToRequest(), delegate( bool success ) {
				RocCoinDepositList list = ZALDENEXNetManager.SharedInstance.NetCaches.LastResultBase.Find( ServerClassCode.RocCoinDepositList ) as RocCoinDepositList;
				if( success && list != null ) {
					GameMng.Inst.PlayerInfo.CoinDeposit.UpdateFrom( list );
				}
				if( this != null ) {
					m_LabelCoin.text = GameMng.Inst.PlayerInfo.Value.Coin.ToString();
					m_LabelDeposit.text = GameMng.Inst.PlayerInfo.CoinDeposit.RemainingCountTotal.ToString();
				}
			} );
		}

		void OnTapClose()
		{
			Destroy( gameObject );
		}

		void OnDestroy()
		{
			Exists = false;
		}
	}
}
