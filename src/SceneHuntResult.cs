using UnityEngine;
using System.Collections;

/// <summary>
/// ハントの結果画面 (eHuntResult)。ハントが HuntInfo に預けた獲得カード (取れなかった時はおまけカード 1 枚) の
/// 枚数・新種の数・カード名を出し、OK でホームへ戻る。
/// </summary>
public class SceneHuntResult : SceneBase
{
	[SerializeField] private UILabel	m_CardNum = null;		// 獲得枚数
	[SerializeField] private UILabel	m_NewNum = null;		// 新しく図鑑に載った数
	[SerializeField] private UILabel	m_CardNames = null;		// 獲得カード名 (1行1枚)
	[SerializeField] private GameObject	m_BtnOk = null;

	void Start()
	{
		ArrayList list = GameMng.Inst.HuntInfo.GetGainHuntCardInfoList();
		string names = string.Empty;
		for( int i = 0; list != null && i < list.Count; i++ )
		{
			names += LocalizeName.CardName( ( (HuntCardGetInfo)list[i] ).HuntCardInfo.BaseCardID ) + "\n";
		}
		m_CardNum.text = ( list != null ) ? list.Count.ToString() : "0";
		m_NewNum.text = GameMng.Inst.HuntInfo.NewCardNum.ToString();
		m_CardNames.text = names.TrimEnd( '\n' );
		UtilBtn.AttachBtnMes( m_BtnOk, gameObject, "OnOk" );
		AppMng.Inst.ManualFadeInAndLoadingS();
	}

	private void OnOk()
	{
		AppMng.Inst.SetNextScene( Define.EScene.eHome );
	}
}
