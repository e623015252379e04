/*
 * Runs the card collection scene. Start preloads card assets and waits for the silhouette atlas.
 * Only then does the Init coroutine build the info bar, the index, the card list and the detail
 * view, in that order. ChangeCollectionState slides one of those three views into place and
 * records the mode in m_State. BtnReturn reads m_State to step back from detail to list to index,
 * and finally to the zombie select scene. GoToZukan only refreshes collection data; changing scene
 * is left to its caller.
 */
using UnityEngine;
using UI.Common;
using System.Collections;
using ZaldenexAsset.UI;

using System;

namespace App
{
    /// <summary>
    /// 図鑑シーンクラス.
    /// </summary>
    public class SceneZukan : SceneBase
    {
        [SerializeField]
        private GameObject IndexPanelPrefab = null;

        [SerializeField]
        private GameObject PagePanelPrefab = null;

        [SerializeField]
        private ZukanIndex m_Index = null;

        [SerializeField]
        private ZukanCardList m_List = null;

        [SerializeField]
        private ZukanDetail m_Detail = null;

        [SerializeField]
        private ZukanInputLock m_InputLock = null;

		[SerializeField]
		private GameObject ZukanCompleteEffectObject = null;

		[SerializeField]
		private PhotoFrame	m_PhotoFrame = null;

        /// <summary>
        /// Current view mode, which BtnReturn uses to choose which step back to take; it starts as
        /// eIndex.
        /// </summary>
        ZukanDefine.ECollectState m_State = ZukanDefine.ECollectState.eIndex;


        /// <summary>
        /// Asks for the collection info to be refreshed (passing true) and passes the success flag
        /// to didEnd when one is given; with a null didEnd the result is dropped.
        /// </summary>
        public static void GoToZukan( Action<bool> didEnd = null )
        {
            GameMng.Inst.PlayerInfo.Collection.UpdateCollectionInfo(
                ( bool success ) =>
                {
                    if ( didEnd != null )
                    {
                        didEnd( success );
                    }
                }, true );
        }


        public GameObject CreateIndexPanel()
        {
            return GameObject.Instantiate( IndexPanelPrefab ) as GameObject;
        }

        public GameObject CreatePagePanel()
        {
            return GameObject.Instantiate( PagePanelPrefab ) as GameObject;
        }

        public ZukanDefine.ECollectState GetCurrentState()
        {
            return m_State;
        }

        /// <summary>
        /// 表示モードを変更する.
        /// </summary>
        /// <param name="state">モード.</param>
        /// <param name="page">リストのページ.</param>
        /// <param name="info">図鑑情報.</param>
        /// <param name="smallSprite">小サイズカード画像.</param>
        public void ChangeCollectionState( ZukanDefine.ECollectState state, int page = 0, PlayerCollectionCardInfo info = null, UISprite smallSprite = null )
        {
            // The mode is stored before the switch, so a value with no case still becomes the
            // current state while every view stays where it was.
            m_State = state;

            switch ( state )
            {
                case ZukanDefine.ECollectState.eIndex:

                    // The active view sits at x 0 and the other two are moved 1200 units to either
                    // side; y -16 and z -50 never change, so only x differs between modes.
                    m_Index.transform.localPosition = new Vector3( 0, -16, -50 );
					m_List.transform.localPosition = new Vector3( 1200, -16, -50 );
                    m_Detail.transform.localPosition = new Vector3( -1200, -16, -50 );
                    break;

                case ZukanDefine.ECollectState.eCardList:

                    // After the list is in place it jumps to the requested page; BtnReturn passes
                    // the page the detail view came from, and other callers get the default page
                    // 0.
                    m_Index.transform.localPosition = new Vector3( 1200, -16, -50 );
                    m_List.transform.localPosition = new Vector3( 0, -16, -50 );
					m_Detail.transform.localPosition = new Vector3( -1200, -16, -50 );

					// 表示の関係.
					m_List.JumpPage( page );
                    break;

                case ZukanDefine.ECollectState.eDetail:

                    m_Index.transform.localPosition = new Vector3( 1200, -16, -50 );
                    m_List.transform.localPosition = new Vector3( -1200, -16, -50 );
                    m_Detail.transform.localPosition = new Vector3( 0, -16, -50 );

					// 表示の関係.
					m_Detail.Set( info, smallSprite );
                    break;
            }
        }

        /// <summary>
        /// お約束.
        /// </summary>
        void Start()
        {
            // GC.Collect(1) runs right after the preload, before the atlas load; Init starts only
            // inside the atlas callback because the list needs that atlas for the silhouettes of
            // uncollected cards.
            ZALDENEXApp.SharedInstance.CardAssets.PreLoadZukan();
            
			GC.Collect(1);

            ZALDENEXApp.SharedInstance.SilhouetteIconAssets.LoadAtlas(
                ( UIAtlas atlas ) =>
                {
                    StartCoroutine( Init( atlas ) );
                }
            );
        }

		void OnDestroy()
		{
		}

        /// <summary>
        /// 初期化.
        /// </summary>
        IEnumerator Init(UIAtlas atlas)
        {
			ZukanCompleteEffectObject.SetActive (false);

            //------タイトル帯表示why----------------.
            UIInfobar infobar = UIInfobar.Attach( INFO_BAR, UIBase );
            infobar.Init( true );
            // "BtnReturn" is registered by name on this scene's GameObject, so renaming that
            // method cuts off the info bar's return button.
            infobar.SetBntFunction( gameObject, "BtnReturn" );
            infobar.SetInformation( "RECENT_FIX_MESSAGE_027", true );

            m_Index.Init();
            // The list init is awaited because it builds every page panel over several frames; the
            // detail view and input lock are set up only after it finishes.
            yield return StartCoroutine( m_List.Init( atlas ) );
            m_Detail.Init();

            // 入力制御初期化
            m_InputLock.Init();

			// The scene fade-in is handed to CheckPage as its callback, so it happens only when
			// CheckPage invokes it.
			ZukanCompleteDirection.CheckPage(
				m_InputLock,
				m_List,
				ZukanCompleteEffectObject.transform,
				() => 
				{
					AppMng.Inst.ManualFadeInAndLoadingL();
				}
			);

            // The Android back key goes through the same BtnReturn as the on-screen button, linked
            // to the object named "Button_Back".
            AndroidHardButton ab = this.gameObject.AddComponent<AndroidHardButton>();
            ab.DidBack += () =>
            {
                BtnReturn();
            };
            ab.Back_LinkObject = GameObject.Find("Button_Back");

			GC.Collect();

             ZALDENEXApp.SharedInstance.LocalData.Achievement.Report_Collection_();

            yield break;
        }

        /// <summary>
        /// ボタン処理：戻る.
        /// </summary>
        void BtnReturn()
        {
            switch ( m_State )
            {
                // 個別.
                case ZukanDefine.ECollectState.eDetail:
					// A visible photo frame is closed first, so one back press closes the photo
					// and a second returns to the list at the page m_Detail reports.
					if( m_PhotoFrame.isDisp() )
					{
						m_PhotoFrame.DispOffCard();
					}
					else
					{
						Memory.GCCollect();
						ChangeCollectionState( ZukanDefine.ECollectState.eCardList, m_Detail.GetReturnPage() );
					}
                    break;

                // リスト.
                case ZukanDefine.ECollectState.eCardList:
                    // From the list, back goes to the index; from the index or any other state it
                    // requests the zombie select scene.
                    ChangeCollectionState( ZukanDefine.ECollectState.eIndex );
                    break;

                // インデックス.
                default:
                    AppMng.Inst.SetNextScene( Define.EScene.eZombieSelect );
                    break;
            }
        }


        /// <summary>
        /// 入力を止める.
        /// </summary>
        void InputLock()
        {
            m_InputLock.Lock();
        }

        /// <summary>
        /// 入力を開始する
        /// </summary>
        void InputUnlock()
        {
            m_InputLock.Unlock();
        }
    }
}
