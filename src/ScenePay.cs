/*
 * Runs the coin-purchase scene. It settles the player's age bracket, applies the monthly spending
 * cap for that bracket, and checks that the device allows payments; only then does it attach the
 * Android purchase flow to the screen. Start reads the month's purchase sum and the bracket.
 * CheckAge then either opens an age popup or goes straight on, and CheckPayLimmit or
 * CheckDeviceSetting ends each path. After each purchase the sum is read again and the cap is
 * checked again.
 */
using UnityEngine;
using System;
using ZALDENEX.Net;
using MeldavelMC.Unity.IO;

// ゲーム内通貨を購入するシーン
public class ScenePay : SceneBase
{
	private const int PAY_NOLIMMIT = -1;
	private const int PAY_LIMMIT_1 = 30000;
	public static bool IsInitialized = false;
	/// <summary>
	/// Indexed by BirthDayType and by EPayType: index 0 caps the month at 30000, and index 1 holds
	/// -1, which CheckPayLimmit treats as no cap.
	/// </summary>
	public static int[] i_PayLimit = { PAY_LIMMIT_1, PAY_NOLIMMIT };

	public enum EPayType
	{
		eLimit1 = 0,// 20歳未満の上限額
		eNoLimit,
		eMax
	}

	Screen_Pay m_Screen;
	AndroidAccountCtrl m_AndroidAccount = new AndroidAccountCtrl();
	bool m_IsOverTwenty = false;
	int m_PayLimit = PAY_NOLIMMIT;
	int m_PaySum = 0;
	static bool isRegistEvent = false;

	public static void GoToScenePay (Action<bool> didEnd)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Coin.RequestCoinBonusEvent (delegate(bool success) {
			if(success){
				AppMng.Inst.SetNextScene (Define.EScene.ePay, 0.3f, 0.1f, 0.3f,null,false);
			}
		});
	}

	void Start ()
	{
		m_PaySum = GameMng.Inst.PlayerInfo.Value.PurchaceMonth;
		m_IsOverTwenty = GameMng.Inst.PlayerInfo.BirthDayType == 1;
		// BirthDayType must be 0 or 1 here, or the array index throws.
		m_PayLimit = i_PayLimit [ GameMng.Inst.PlayerInfo.BirthDayType ];

		UIBase = GameObject.Find ("Root2D/Screen_Pay");
		m_Screen = GameObject.Find ("Screen_Pay").GetComponent<Screen_Pay> ();
		m_Screen.Init (this, m_IsOverTwenty);

		AndroidHardButton back = gameObject.AddComponent<AndroidHardButton> ();
		back.DidBack += () => {
			AppMng.Inst.SetNextScene (AppMng.Inst.PreScene, 0.3f, 0.1f, 0.3f,null,false);
		};
		back.Back_LinkObject = GameObject.Find ("Button_Back");

		back.AddCancelName ("UIPopUpAge(Clone)");
		back.AddCancelName ("UIPopUpAttention(Clone)");

		m_AndroidAccount.Init ();

		CheckAge ();
	}

	public void CheckAge ()
	{
		// English sessions skip the age popup and always take the uncapped bracket.
		if (Localization.instance.StartingLanguage == NCLanguage.English) {
			GameMng.Inst.PlayerInfo.BirthDayType = 1;
			m_PayLimit = i_PayLimit [1];

			// 20歳以上確認済み
			if (m_IsOverTwenty) {
				CheckDeviceSetting ();
				return;
			}

			m_Screen.RequestUserRegisterBirthDatetime (1, () => {
				m_IsOverTwenty = true;
				CheckDeviceSetting ();
			});
		} else {
			if (m_IsOverTwenty) {
				m_PayLimit = i_PayLimit [1];
				CheckDeviceSetting ();
			} else {
				UIPopUpAge age = UIPopUpAge.Open ();
				age.Did16_19 += () => { // 20歳未満
					// 20歳未満でもう一回起動された場合は上限額は3万円
					m_PayLimit = i_PayLimit [0];
					
					// 20歳未満を選択
					GameMng.Inst.PlayerInfo.BirthDayType = 0;
					// The server callback runs only on success, so a failed registration leaves
					// the flow stopped here.
					m_Screen.RequestUserRegisterBirthDatetime (0, () => {
						m_Screen.SetEnableCoinDetailButton (true);

						CheckPayLimmit (true);
					});
				};
				age.Did20More += () => { // 20以上
					m_IsOverTwenty = true;

					m_PayLimit = i_PayLimit [1];

					// 20歳以上を選択
					GameMng.Inst.PlayerInfo.BirthDayType = 1;
					m_Screen.RequestUserRegisterBirthDatetime (1, () => {
						m_Screen.SetEnableCoinDetailButton (true);
						CheckDeviceSetting ();
					});

				};
			}
		}
	}

	/// <summary>
	/// With a cap of 30000 and a sum of 30000, an under-twenty player gets the limit dialog and is
	/// sent back to the previous scene. A sum of 12000 with first set shows the cap and goes on to
	/// the device check. Sums under the cap with first unset do nothing.
	/// </summary>
	void CheckPayLimmit (bool first = false)
	{
		if (m_PaySum >= m_PayLimit) {
			if (m_IsOverTwenty) {
				// 明示的に20歳以上を申告した場合は制限無しにしておく
				// ※ サーバーから上限額が取得出来るが、iOSをサーバーで実装する都合である。
			} else if(m_PayLimit<0){
				// サーバーから上限無しで戻ってきた場合は処理しない。
			} else {
				// Dialog under 20

				Dialog_SystemOk dialog = Dialog_SystemOk.Open ("AGE_RIFICATION_LIMIT", true, true, true);
				dialog.DidOk += ()=>{
					AppMng.Inst.SetNextScene (AppMng.Inst.PreScene, 0.3f, 0.1f, 0.3f,null,false);
					dialog.Dispose ();
				};
			}

		} else if (first) {
			// このセッションで最初は上限値を表示させておく
			m_Screen.SetPayLimit (m_PayLimit);
			CheckDeviceSetting ();
		}
	}

	// 端末制限の確認
	void CheckDeviceSetting ()
	{
		if (!IABEventListener.IsCanPayment) {
			// 端末制限にかかっている場合はここで閉じる
			Dialog_SystemOk dialog = Dialog_SystemOk.Open ("IAP_RESTRICTED", true, true, true);
			dialog.DidOk += () => {

				dialog.Dispose ();
			};
			return;
		}

		m_Screen.gameObject.AddComponent<Purchase_Android> ().Init (m_Screen, null, null);
		
		// The flag is static, so the receiver subscription is added once per run, not once per
		// scene visit.
		if (!isRegistEvent) {
			isRegistEvent = true;
			IABReceiver.purchaseSucceededEvent += addIABListener;
		}
	}

	void addIABListener (IabPurchase pal)
	{
		IABEventListener.SharedInstance.purchaseSucceededEvent += purchaseSucceeded;
	}
	
	/// <summary>
	/// Reruns the cap check without first, so only a reached cap reacts, then refreshes the bonus
	/// labels, list items and item event view.
	/// </summary>
	void purchaseSucceeded ()
	{
		m_PaySum = GameMng.Inst.PlayerInfo.Value.PurchaceMonth;
		
		m_PayLimit = i_PayLimit [GameMng.Inst.PlayerInfo.BirthDayType];
		CheckPayLimmit (false);
		
		m_Screen.setCoinBonusEventCoinInfo ();
		m_Screen.reDrawListItemPayCoin ();
		
		m_Screen.setBonusItemEventInfo ();
	}
	 
}
