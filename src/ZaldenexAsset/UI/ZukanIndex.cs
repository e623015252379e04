/*
 * Builds the collection index. For each entry it creates a panel under the grid and shows the
 * entry's title from the text table and its collected/total count. It then attaches an IndexButton
 * holding the entry's start page, which opens that page's card list on click.
 */
using UnityEngine;
using App;
using ZALDENEX.Net;

namespace ZaldenexAsset.UI
{
	/// <summary>
	/// 図鑑の目次。項目(Tm_collection_content)ごとに題名と集めた数/全数を出し、押すとその項目の最初のページへ。
	/// </summary>
	public class ZukanIndex : MonoBehaviour
	{
		/// <summary>目次の1行。押されたらそのページのカード一覧へ。</summary>
		public class IndexButton : MonoBehaviour
		{
			public int Page { get; set; }

			void OnClick()
			{
				GameMng.Inst.ThisScene<SceneZukan>().ChangeCollectionState( ZukanDefine.ECollectState.eCardList, Page );
			}
		}

		[SerializeField]
		private UIGrid m_Grid = null;

		public void Init()
		{
			SceneZukan scene = GameMng.Inst.ThisScene<SceneZukan>();
			PlayerCollectionInfo collection = GameMng.Inst.PlayerInfo.Collection;
			Tm_collection_content content = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_collection_content>();
			Tm_collection_content_text text = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_collection_content_text>();

			for( int idx = 0; idx < collection.GetIndexNum(); ++idx )
			{
				GameObject obj = scene.CreateIndexPanel();
				obj.name = "IndexPanel" + idx.ToString( "00" );
				obj.transform.parent = m_Grid.transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;

				int collect = 0;
				int total = 0;
				collection.GetCardNum( idx, ref collect, ref total );
				// The title row is matched by the content value of entry idx, so the content and
				// text tables need not share an order; with no match the title is empty.
				Tm_collection_content_text_list title = System.Array.Find( text.items, t => t.content == content.items[idx].content );
				obj.transform.FindChild( "Label_Title" ).GetComponent<UILabel>().text = ( title != null ) ? title.title : string.Empty;
				obj.transform.FindChild( "Label_Count" ).GetComponent<UILabel>().text = collect.ToString() + "/" + total.ToString();

				obj.AddComponent<IndexButton>().Page = collection.GetIndexStartPage( idx );
			}
			// Laid out once, after all panels are added.
			m_Grid.Reposition();
		}
	}
}
