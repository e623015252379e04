/*
 * Shows one card cell of the collection list. Init picks one of three looks from the card info.
 * Collected cards hide the number, place and silhouette, and wait for Apply to load their small
 * sprite. Uncollected cards hide the body and show a number, the hunt stage name and a silhouette;
 * a null info hides both background and body. Tapping the cell opens the detail view through
 * SceneZukan with this card's info and sprite.
 */
using UnityEngine;
using ZaldenexAsset.CardResource;

namespace App
{
    public class ZukanCard : MonoBehaviour
    {
        [SerializeField]
        private UISprite m_Sprite = null;

        [SerializeField]
        private GameObject CardBody = null;

        [SerializeField]
        private GameObject CardBg = null;

        [SerializeField]
        private UILabel CardNumberLabel = null;

        [SerializeField]
        private UILabel GetPlaceLabel = null;

        [SerializeField]
        private UISprite SilhouetteSprite = null;

        public PlayerCollectionCardInfo Info{ get; private set; }

        bool m_IsApply = false;

        public void Init( PlayerCollectionCardInfo info, UIAtlas silhouetteAtlas )
        {
            Info = info;

            if ( Info != null )
            {
                if ( Info.Collected )
                {
                    // 取得済みなので、隠す.
                    CardNumberLabel.gameObject.SetActive( false );
                    GetPlaceLabel.gameObject.SetActive( false );
                    SilhouetteSprite.gameObject.SetActive( false );
                }
                else
                {
                    // 取得されていないので、色くらく
                    CardBody.SetActive( false );

                    // 表示するテキスト類.
                    int tmp = Info.BaseCardData.TemplateID & 0xFFFFFF;
                    // Keeps the low 24 bits of TemplateID and prints them as six lowercase hex
                    // digits: 0x01000A3F gives "NO.000a3f".
                    CardNumberLabel.text = "NO." + tmp.ToString( "x6" );
                    GetPlaceLabel.text = info.BaseCardData.HuntStageName;

                    // 印鑑セット.
                    SetSilhouette( info, silhouetteAtlas );
                }
            }
            else
            {
                // 空データだったら全非表示で。
                CardBg.SetActive( false );
                CardBody.SetActive( false );
            }
        }

        public void Apply()
        {
            // The sprite is loaded at most once per cell and only for collected cards; m_IsApply
            // is set before the load call, so repeated page changes do not start it again.
            if ( Info != null && Info.Collected && !m_IsApply)
            {
                m_IsApply = true;

                ZALDENEXApp.SharedInstance.CardAssets.LoadCardAtlas(
                    CardResourceDefine.ESpriteType.eSmall,
                    CardResources.MakeFileName( Info.BaseCardData.TemplateID ),
                    m_Sprite, null, ResourceManagerBase.LoadType.Thread, true );
            }
        }

        void BtnSelect()
        {
            GameMng.Inst.ThisScene<SceneZukan>().ChangeCollectionState( ZukanDefine.ECollectState.eDetail, 0, Info, m_Sprite );
        }

        void SetSilhouette( PlayerCollectionCardInfo info, UIAtlas silhouetteAtlas )
        {
            // スプライトセット
            SilhouetteSprite.atlas = silhouetteAtlas;

            // Silhouette 7 with Silhouette_Collection 2 gives "ZombieSilhouette_07_2"; a negative
            // Silhouette_Collection leaves "ZombieSilhouette_07".
            string spriteName = "ZombieSilhouette_" + ((int)( info.BaseCardData.Silhouette )).ToString( "00" );

            if ( info.BaseCardData.Silhouette_Collection >= 0 )
            {
                spriteName += "_" + info.BaseCardData.Silhouette_Collection.ToString();
            }

            SilhouetteSprite.spriteName = spriteName;

            // ピクセルパーフェクトにする.
            SilhouetteSprite.MakePixelPerfect();
        }
    }
}
