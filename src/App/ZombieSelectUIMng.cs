/*
 * Builds the zombie select hub UI once per instance. It sets up the info bar, the mode buttons
 * that forward their index to SceneZombieSelect.PressStageBtn, the card count window, and two
 * entrance tweens that Update starts after the screen fade ends. While the tutorial is unfinished
 * it disables return, opens the tutorial arrow overlay and picks the button to press; onTweenEvent
 * then shows the matching arrow. BtnExtension and Buy run the card capacity purchase through a
 * chain of dialogs and a coin-consume request.
 */
using System;
using UnityEngine;
using ZaldenexAsset.UI;
using UI.Common;

namespace App
{
    public class ZombieSelectUIMng : MCView
    {

		[SerializeField]
		private ZSModeBtnMng	_ModeBtnMng;
		[SerializeField]
		private ZSCardNumWindow _CardExternd;
		[SerializeField]
		private TweenPosition	_TPButton;
		[SerializeField]
		private TweenPosition	_TPChara;
		[SerializeField]
		private GameObject		_RootPanel;

		private SceneZombieSelect	m_Scene;
		private UIInfobar			m_Infobar;
		private bool				m_Init = false;
		private bool				m_TPTrigger = false;


        /// <summary>
        /// m_Init is set only at the end, so later calls return at once; the info bar sends
        /// "PressReturnBtn" by name to the scene object.
        /// </summary>
        public void Init(SceneZombieSelect scene)
        {
			if(m_Init)
				return;

			InitInternalPSP2Cursor();

			m_Scene = scene;

            // Infobar
            m_Infobar = UIInfobar.Attach(m_Scene.INFO_BAR, _RootPanel);
            m_Infobar.Init(true);
            m_Infobar.SetBntFunction(m_Scene.gameObject, "PressReturnBtn");
            m_Infobar.SetInformation("RECENT_FIX_MESSAGE_005", true);

			// Buttons
            _ModeBtnMng.Init();
            _ModeBtnMng.DidSelect += (int idx) => m_Scene.PressStageBtn(idx);

			// TP
			m_TPTrigger			= true;
			// Both tweens start disabled and m_TPTrigger lets Update enable them after the fade;
			// when the button tween finishes it calls onTweenEvent on this object by name.
			_TPChara.enabled	= false;
			_TPButton.enabled	= false;
			_TPButton.eventReceiver		= gameObject;
			_TPButton.callWhenFinished	= "onTweenEvent";

			// ユウトリアル.
            if ( !TutorialMng.Inst.IsEnd)
            {
				// Return stays disabled for the whole tutorial, and dragging the mode panel is
				// locked until onTweenEvent re-enables it after the tutorial ends.
				this.m_Infobar.BtnInvalid();
				// フィールド編成の前の段階は、ハブに来たことで済ませて編成の段階へ進める(合成・覚醒の前は Merge.Init).
				if( TutorialMng.Inst.GetDone() == (int)TutorialDefine.ETutorialEvent.eBeforeFieldDeck )	TutorialMng.Inst.Done();
                TutorialMng.Inst.Merge.Init();

                UIMergeSelectTutorial.Open();
				_ModeBtnMng.LockTutorialDragPanel();
            
				// 選択させるボタンを設定.
				SetTutorialBtn();
				
			}

			// カード残数.
			_CardExternd.Init();


			m_Init = true;
        }

        public void EnableReturn ()
        {
            m_Infobar.EnableReturn();
        }

        public void DisableReturn()
        {
            m_Infobar.DisableReturn();
        }

        public void EnableBtn()
        {
            _ModeBtnMng.SetBtnEnable(true);
        }

        public void DisableBtn()
        {
            _ModeBtnMng.SetBtnEnable(false);
        }


		private void Update()
		{
			if(!m_Init)
				return;

			// One-shot: clearing m_TPTrigger stops the check after the first frame in which the
			// fade has ended.
			if(m_TPTrigger && GraphicsMng.Inst.Fade.End )
			{
				m_TPTrigger		 = false;
				_TPButton.enabled= true;
				_TPChara.enabled = true;
			}
		}


		private void SetTutorialBtn()
		{
			// Steps eCocktailButton and eMergeButton choose button 0, eDeckFieldEdit chooses 1,
			// and any other step keeps 0.
			int idx = 0;

			switch( (TutorialDefine.ETutorialEvent)TutorialMng.Inst.Merge.TutorialStep )
			{
				case TutorialDefine.ETutorialEvent.eCocktailButton:
				case TutorialDefine.ETutorialEvent.eMergeButton:	idx = 0; break;
				case TutorialDefine.ETutorialEvent.eDeckFieldEdit:			idx = 1; break;
			}

			_ModeBtnMng.SetTutorialBtn(idx);
		}


		// 吹き出し
		private void onTweenEvent()
		{
			// After the tutorial this only re-enables dragging. During it, Open returns the
			// overlay Init already opened and turns on the arrow for the current step, or none for
			// other steps.
			if(TutorialMng.Inst.IsEnd)
			{
				_ModeBtnMng.EnableDrag();
				return;
			}

			var merge = UIMergeSelectTutorial.Open();

			switch( (TutorialDefine.ETutorialEvent)TutorialMng.Inst.Merge.TutorialStep )
			{
				case TutorialDefine.ETutorialEvent.eCocktailButton:
				case TutorialDefine.ETutorialEvent.eMergeButton:	merge.ValidMerge();	break;
				case TutorialDefine.ETutorialEvent.eDeckFieldEdit:			merge.ValidDeck();	break;
			}
		}


		public void BtnExtension()
		{
			// カード拡張
			int nItemID = -1;
			// Looks up the shop entry of list type 10; a negative item id means nothing further
			// happens.
			nItemID = ZALDENEXApp.SharedInstance.ParamManager.GetTmCoinShopListByType(10).item_template_id;

			if(0 > nItemID)
				return;

			ZALDENEX.Net.Tm_coin_shop_list_list TmItem = ZALDENEXApp.SharedInstance.ParamManager.GetTmCoinShopList( nItemID );

			int Buy_CoinNum = TmItem.count;	// 最大購入アイテム数.
			
			ShopInfo ShopData = GameMng.Inst.PlayerInfo.Shop.getShopInfoByID( nItemID );
			// Have_DataNum stays -1 when the player's shop info has no entry for this item, and
			// the method then returns without showing a dialog.
			int Have_DataNum = -1;
			if (ShopData != null)
				Have_DataNum = ShopData.Count;	// 購入済みのアイテム数.

			//データが取得できていない
			if( Have_DataNum == -1 )
			{
				//何も処理しない
				return;
			}


			//最大数購入している場合.
			if( Have_DataNum >= Buy_CoinNum )
			{
				// Once purchases reach TmItem.count, only an OK dialog is shown, and it disposes
				// itself on OK.
				string messageKey = string.Format( Localization.instance.Get("UI_CARDBINDER_BUY_03") );
				
				var dialogOK = Dialog_SystemOk.Open(messageKey, true, true, true);
				dialogOK.DidOk += () => {
					dialogOK.Dispose();
				};
				 
				return;
			}


			// Each purchase adds per_cardNum slots. The message gets the price, the slots per
			// purchase, the current max, the max after buying and the slots still buyable.
			// Example: count 10, bought 4, max 100 gives 100, 105 and (10-4)*5 = 30.
			int per_cardNum = 5;
			string strMessage = string.Format(Localization.instance.Get("UI_CARDBINDER_BUY_00"), TmItem.coin, per_cardNum, GameMng.Inst.PlayerInfo.Card.MaxCard, GameMng.Inst.PlayerInfo.Card.MaxCard + per_cardNum, (Buy_CoinNum-Have_DataNum) * per_cardNum);

			ZSDialogExtension dialog = ZSDialogExtension.Open(strMessage, false);
			dialog.DidYes += () =>
			{
				// Coins are checked only when Yes is tapped. The dialog is disposed after Buy ends
				// whether or not it succeeded; the card window is refreshed only on success.
				if (GameMng.Inst.PlayerInfo.Value.Coin >= TmItem.coin) {
					Buy (TmItem, 
						(bool success) => {
							if(success)
								_CardExternd.DispUpdate();
							dialog.Dispose();
						}
					);
				} else {
					// With too few coins, a second dialog offers the payment scene, and either
					// answer disposes both dialogs.
					strMessage = string.Format (Localization.instance.Get ("UI_CARDBINDER_BUY_01"));
					var dialogDataExt = Dialog_SystemYesNo.Open (strMessage, true, true, false);
					dialogDataExt.DidYes += () => {
						ScenePay.GoToScenePay (null);
						dialogDataExt.Dispose ();
						dialog.Dispose ();
					};
					dialogDataExt.DidNo += () => {
						dialogDataExt.Dispose ();
						dialog.Dispose ();
					};
				}
			};
			dialog.DidNo += () => {
				dialog.Dispose ();
			};
		}

		/// <summary>
		/// カード拡張パック / 残枚数フレームを購入.
		/// </summary>
		/// <param name="TmItem">Tm item.</param>
		private static void Buy(ZALDENEX.Net.Tm_coin_shop_list_list TmItem,Action<bool> didEnd = null)
		{
			// MaxCard is read before the request so the callback can report the increase: 100
			// before and 105 after gives 5, 100 and 105 as message arguments.
			int beforeCardMax = GameMng.Inst.PlayerInfo.Card.MaxCard;

			ZALDENEXNetManager.SharedInstance.NetAPI.Coin.ReqestCoinConsume( (int)TmItem.item_template_id,
              (bool success) =>
				{
					// On failure didEnd(false) runs at once with no dialog; on success didEnd runs
					// only after the player closes the result dialog.
					if(!success)
					{
						if(didEnd != null)
							didEnd(false);
						return;
					}
					
					// カードの残数表示.
					int localCardMax = GameMng.Inst.PlayerInfo.Card.MaxCard;

					// カード枚数が加算された旨を通知.
                    string msg = string.Format(Localization.instance.Get("UI_CARDBINDER_BUY_02"), (localCardMax - beforeCardMax), beforeCardMax, localCardMax);

					Dialog_SystemOk dialog = Dialog_SystemOk.Open( msg );
					dialog.DidOk += () =>
					{
						if(didEnd != null)
							didEnd(success);
						dialog.Dispose();
					};
				}
			);
		}
    }
}
