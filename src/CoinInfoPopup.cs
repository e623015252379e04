using UnityEngine;

namespace UIDefine
{
	/// <summary>
	/// Pop-up with the player's coin balance and the coins still held back for later delivery.
	/// Only one may be open; Exists tells the shop whether one is.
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
			m_LabelCoin.text = GameMng.Inst.PlayerInfo.Value.Coin.ToString();
			m_LabelDeposit.text = GameMng.Inst.PlayerInfo.CoinDeposit.RemainingCountTotal.ToString();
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
