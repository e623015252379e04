/*
 * Drives the paged card list of the collection scene. Init, run as a coroutine by SceneZukan,
 * creates one page panel per collection page under a grid, spreading the work over frames and
 * reporting load progress. It then hooks the centring callback. Each frame, Update takes the
 * current page from the centred panel. A page change updates the page label, marks the current
 * page and its neighbours valid and applies them, while the completion counter is refreshed every
 * frame. JumpPage moves the panel straight to a page, and CompleteDirectionReady then
 * CompleteDirection stage and play the fade of the completion text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UI.Common;
using ZaldenexAsset.CardResource;

namespace App
{
    public class ZukanCardList : MCView
    {
        [SerializeField]
        private GameObject CompleteCountTextRoot = null;

        [SerializeField]
        private GameObject m_CompleteItems = null;

        [SerializeField]
        private GameObject m_CompleteText = null;


        [SerializeField]
        private UIGrid m_Grid = null;

        [SerializeField]
        private UICenterOnChild m_CenterOnChild = null;

        [SerializeField]
        private UIPanel m_RootUIPanel = null;

		[SerializeField]
		private UIDraggablePanel m_DraggingPanel = null;

        bool m_Init = false;

        SceneZukan m_Scene = null;

        ZukanCardListPanel[] m_PagePanel = null;

        int m_PageNum = 0;

        int m_CurrentPage = 0;

        GameObject m_CompCountItems = null;

		private readonly float ARROW_DISABLE_COLOR_A = 0.3f;

		private Color m_ArrowColorEnable  = Color.white;
		private Color m_ArrowColorDisable = Color.gray; 

        /// <summary>
        /// English uses the "Collection/Eng/" prefab folder; Japanese and every other language use
        /// "Collection/".
        /// </summary>
        private string PrefabRoot
        {
            get
            {
                if ( Localization.instance.StartingLanguage == NCLanguage.Japanese )
                {
                    return "Collection/";
                }
                else if ( Localization.instance.StartingLanguage == NCLanguage.English )
                {
                    return "Collection/Eng/";
                }
                else
                {
                    return "Collection/";
                }
            }
        }



        public IEnumerator Init( UIAtlas silhouetteAtlas )
        {
            // Parenting keeps the world transform, so position and scale are reset afterwards to
            // sit exactly on CompleteCountTextRoot.
            m_CompCountItems = GameObject.Instantiate( MCSceneAssets.Load( PrefabRoot + "CompCountItems" ) ) as GameObject;
            m_CompCountItems.transform.parent = CompleteCountTextRoot.transform;
            m_CompCountItems.name = "CompCountItems";
            m_CompCountItems.transform.localPosition = Vector3.zero;
            m_CompCountItems.transform.localScale = Vector3.one;

            m_Scene = GameMng.Inst.ThisScene<SceneZukan>();
            InitInternalLabel( false );
            InitInternalSprite();
            InitInternalButton( false );

            m_PageNum = GameMng.Inst.PlayerInfo.Collection.GetPageNum();
            // m_CurrentPage starts at the page count, one past the last index. Label_Page02
            // therefore shows the total, UpdatePageInfo and UpdatePageCard skip their work, and
            // the first centred panel Update sees always counts as a page change.
            m_CurrentPage = m_PageNum;


            Labels[ "Label_Page01" ].text = "1";
            Labels[ "Label_Page02" ].text = ( m_CurrentPage ).ToString();

           m_ArrowColorEnable = Sprites[ "Sprite_Scroll_L" ].color;
            Color disableColor = m_ArrowColorEnable;
            // The disabled colour is the left arrow's own colour at alpha 0.3; both arrows stay
            // disabled until centring first finishes.
            disableColor.a = ARROW_DISABLE_COLOR_A;
            m_ArrowColorDisable = disableColor;

            Sprites[ "Sprite_Scroll_L" ].color = m_ArrowColorDisable;
            Sprites[ "Sprite_Scroll_R" ].color = m_ArrowColorDisable;

            


            m_PagePanel = new ZukanCardListPanel[ m_PageNum ];
            for ( int i = 0; i < m_PageNum; ++i )
            {
                GameObject panelObj = m_Scene.CreatePagePanel();
                panelObj.name = "PagePanel" + i.ToString( "00" );
                ParentChild.MakeParentChild( m_Grid.gameObject, panelObj );
                m_PagePanel[ i ] = panelObj.GetComponent<ZukanCardListPanel>();

                m_PagePanel[ i ].Page = i;

                // Panel i gets the collection page whose Nomble equals i, so pages are placed by
                // Nomble rather than by their list index; a panel with no match gets no Init.
                for ( int j = 0; j < m_PageNum; ++j )
                {
                    if ( GameMng.Inst.PlayerInfo.Collection.GetPage( j ).Nomble == i )
                    {
                        m_PagePanel[ i ].Init( j, silhouetteAtlas );
                    }
                }

                // Progress runs from 0 to 1 across the panels (with 4 pages: 0, 1/3, 2/3, 1), and
                // two frames pass after each panel.
                PSP2LongLoading.UpdateProgress( (float)i / ( m_PageNum - 1 ) );
                yield return null;
                yield return null;
            }

            m_Grid.sorted = true;
            m_Grid.repositionNow = true;

			GC.Collect(2);

            // The current page still equals the page count here, so the clamped list leaves only
            // the last panel valid.
            UpdatePageValid();

            // Arrow colours change only when centring finishes, not during a drag.
            m_CenterOnChild.onFinished = UpdatePageDisp;
            m_Init = true;

			// UIボタンがスケーリングしないように.
			m_DraggingPanel.RepossessionUIButtonScale();
        }

        public void JumpPage( int page_ )
        {
            // 実際に動かしている.
            // グリッドでやると横軸だと動かない問題があるのでこの仕様...

            float width = m_Grid.cellWidth * GameMng.Inst.PlayerInfo.Collection.GetPage( page_ ).Nomble; 

            // The offset is the cell width times the target page's Nomble, matching how Init
            // placed the panels. With cellWidth 800 and Nomble 3, the panel moves to x -2400 and
            // the clip centre to 2400, so the clip window stays put while that cell moves into it.
            GameObject uipanel = m_RootUIPanel.gameObject;
            Vector3 panelPos = uipanel.transform.localPosition;
            panelPos.x = width * -1.0f;
            uipanel.transform.localPosition = panelPos;

            Vector4 clipRange = m_RootUIPanel.clipRange;
            clipRange.x = width;
            m_RootUIPanel.clipRange = clipRange;

            // センターオンチャイルド
            m_CenterOnChild.ClearLastPage();
            // Clearing and recentring updates the centred object, which Update then reads as the
            // new page.
            m_CenterOnChild.Recenter();

            UpdatePageValid();
        }

        public void CompleteDirectionReady()
        {
            m_CompCountItems.SetActive( false );
            m_CompleteItems.SetActive( true );
            // The completion items are shown with the text fully transparent, ready for
            // CompleteDirection to fade it in.
            m_CompleteText.GetComponent<UISprite>().alpha = 0;
        }

        public void CompleteDirection( Action didEnd = null )
        {
            // Each call resets the tween to fade the text from 0 to 1 over one second; didEnd, if
            // given, runs when it finishes.
            TweenAlpha tw = m_CompleteText.GetComponent<TweenAlpha>();
            tw.from = 0;
            tw.to = 1;
            tw.duration = 1;
            tw.onFinished =
                ( tween ) =>
                {
                    if ( didEnd != null )
                    {
                        didEnd();
                    }
                };

            tw.Reset();
            tw.enabled = true;
        }

        void Update()
        {
            if ( !m_Init )
            {
                return;
            }

            if ( m_CenterOnChild.centeredObject != null )
            {
                GameObject centerCard = m_CenterOnChild.centeredObject;
                int page = centerCard.GetComponent<ZukanCardListPanel>().Page;

                if ( m_CurrentPage != page )
                {
                    m_CurrentPage = page;

                    UpdatePageText();
                    UpdatePageCard();
                }
            }

            UpdatePageInfo();
        }

        void UpdatePageDisp()
        {
            UpdatePageArrow();
        }

        void UpdatePageText()
        {
            Labels[ "Label_Page01" ].text = ( m_CurrentPage + 1 ).ToString();
        }

        void UpdatePageArrow()
        {
            // The first page disables the left arrow, the last page the right, and pages between
            // enable both; with a single page only the first case is reached.
            if ( m_CurrentPage == 0 )
            {
                Sprites[ "Sprite_Scroll_L" ].color = m_ArrowColorDisable;
                Sprites[ "Sprite_Scroll_R" ].color = m_ArrowColorEnable;
            }
            else if ( m_CurrentPage == GameMng.Inst.PlayerInfo.Collection.GetPageNum() - 1 )
            {
                Sprites[ "Sprite_Scroll_L" ].color = m_ArrowColorEnable;
                Sprites[ "Sprite_Scroll_R" ].color = m_ArrowColorDisable;
            }
            else
            {
                Sprites[ "Sprite_Scroll_L" ].color = m_ArrowColorEnable;
                Sprites[ "Sprite_Scroll_R" ].color = m_ArrowColorEnable;
            }
        }

        void UpdatePageInfo()
        {
            // While dragging, both counter and completion marks are hidden. Otherwise a complete
            // page shows the completion items and an incomplete one shows the cards still missing:
            // 20 total and 17 collected shows 3.
            if ( m_CurrentPage < m_PageNum )
            {
                if ( m_DraggingPanel.isDragging() )
                {
                    m_CompCountItems.SetActive( false );
                    m_CompleteItems.SetActive( false );
                }
                else
                {
                    PlayerCollectionPageInfo info = m_PagePanel[ m_CurrentPage ].Info;
                    if ( info.IsComplete )
                    {
                        m_CompCountItems.SetActive( false );
                        m_CompleteItems.SetActive( true );
                    }
                    else
                    {
                        m_CompCountItems.SetActive( true );
                        m_CompleteItems.SetActive( false );

                        int count = info.TotalCardNum - info.CollectionCardNum;
                        Labels[ "Label_Complete" ].text = count.ToString();
                    }
                }
            }
        }

        void UpdatePageCard()
        {
            UpdatePageValid();

            if ( m_CurrentPage < m_PageNum )
            {
                m_PagePanel[ m_CurrentPage ].Apply();

                // Apply is called on the current page and on each neighbouring page that exists.
                int next = m_CurrentPage + 1;

                if ( next < GameMng.Inst.PlayerInfo.Collection.GetPageNum() )
                {
                    m_PagePanel[ next ].Apply();
                }

                int pre = m_CurrentPage - 1;

                if ( pre >= 0 )
                {
                    m_PagePanel[ pre ].Apply();
                }
            }
        }

        void UpdatePageValid()
        {
            var list = new System.Collections.ArrayList();
            // Indices are clamped to 0..m_PageNum: page 0 gives {0, 0, 1} and page 3 of 10 gives
            // {2, 3, 4}; every other panel is set invalid.
            list.Add( Mathf.Clamp( m_CurrentPage - 1, 0, m_PageNum ) );
            list.Add( Mathf.Clamp( m_CurrentPage + 0, 0, m_PageNum ) );
            list.Add( Mathf.Clamp( m_CurrentPage + 1, 0, m_PageNum ) );

            for ( int i = 0; i < m_PageNum; ++i )
            {
                m_PagePanel[ i ].SetValid( list.Contains( i ) );
            }
        }

        void BtnToIndex()
        {
            m_Scene.ChangeCollectionState( ZukanDefine.ECollectState.eIndex );
        }
    }
}
