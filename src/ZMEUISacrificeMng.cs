using UnityEngine;

/// <summary>
/// 犠牲素材選択UIコントロール
/// </summary>
public class ZMEUISacrificeMng
{
	/// <summary>
	/// 犠牲素材リスト
	/// </summary>
	ZMEUISacrificeList m_SacrificeList = null;

	/// <summary>
	/// 大きいカード
	/// </summary>
	private GameObject		m_Card_L = null;

	/// <summary>
	/// 矢印
	/// </summary>
	private UISprite		m_UISprite_MargeArrow = null;

	/// <summary>
	/// 初期化処理
	/// </summary>
	/// <param name="scene"></param>
	public void Init(SceneZombieMergeEmpower scene)
	{

		//初期化
		// 直接入ってないやつ始め
		this.m_Card_L = GameObject.Find( "Card_L" );
		this.m_UISprite_MargeArrow = GameObject.Find( "MargeArrow" ).gameObject.GetComponent<UISprite>();
		// 直接入ってないやつ終り
		//素材選択リストオブジェクト取得
		this.m_SacrificeList = UnityEngine.GameObject.Find( "UI_ZombieMergeEmpower/Camera/Panel/SacrificeList" ).AddComponent<ZMEUISacrificeList>();
		this.m_SacrificeList.Init( scene );
	}

	/// <summary>
	/// 大きいカードの表示非表示設定
	/// </summary>
	/// <param name="disp"> 表示/非表示 </param>
	public void SetDisp(bool disp, MergeCardInfo baseCard )
	{
		//素材選択リスト表示
		this.m_Card_L.SetActive(disp);
		this.m_UISprite_MargeArrow.enabled = disp;
		this.m_SacrificeList.SetDisp( disp );
	}

	/// <summary>
	/// リストの数の表示
	/// </summary>
	public void SetNumber( bool disp, int number = 0 )
	{
		//リストの数表示
		this.m_SacrificeList.SetNumber( disp, number );
	}
}
