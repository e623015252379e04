/*
 * Shows the card count against card capacity, the coin count, and the equipment count against a
 * fixed 500. Init caches the labels and DispUpdate redraws them; ZombieSelectUIMng calls
 * DispUpdate again after a successful capacity purchase.
 */
using UnityEngine;
using App;

public class ZSCardNumWindow : MonoBehaviour
{
	private UILabel m_LabelNumNow = null;
	private UILabel m_LabelNumMax = null;
	private UILabel m_LabelNumCoin = null;

	[SerializeField]
	private GameObject Button_Extension = null;
	[SerializeField]
	private GameObject Label_numNow = null;
	[SerializeField]
	private GameObject Label_numMax = null;
	[SerializeField]
	private GameObject Label_numCoin = null;

	[SerializeField]
	private UILabel m_Label_GearNow = null;		//装備保管数値
	[SerializeField]
	private UILabel m_Label_GearMax = null;		//装備保管最大
	public void Init ()
	{
		m_LabelNumNow = Label_numNow.GetComponent<UILabel>();
		m_LabelNumMax = Label_numMax.GetComponent<UILabel>();
		m_LabelNumCoin = Label_numCoin.GetComponent<UILabel>();

		DispUpdate();
	}
	
	int GetCardNum()
	{
        // The real card count is used after the tutorial or once its merge-complete revision is
        // reached; before that the tutorial count is shown.
        if (GameMng.Inst.TutorialMng.IsEnd || GameMng.Inst.TutorialMng.IsRevision(TutorialDefine.ETutorialRivision.eMergeComplete))
			return GameMng.Inst.PlayerInfo.Card.Num;
		else
			return GameMng.Inst.PlayerInfo.Card.GetCardNum_Tutorial();
	}

	public void DispUpdate()
	{
		// カード枚数.
		int num		= this.GetCardNum();
		int max		= GameMng.Inst.PlayerInfo.Card.MaxCard;

		if(!TutorialMng.Inst.IsEnd)
		{
			// The extension button is only ever disabled here, never re-enabled.
			this.Button_Extension.GetComponent<UIButton>().isEnabled = false;
		}

		// Red depends on the real Card.Num even when the tutorial count is displayed; counts are
		// padded to three digits, e.g. 7 as "007".
		if( GameMng.Inst.PlayerInfo.Card.Num >= GameMng.Inst.PlayerInfo.Card.MaxCard )
		{
			m_LabelNumNow.text = ColorLabel.GetColorText(ColorLabel.EColor.eRed,		num.ToString("000"));
		}
		else
		{
			m_LabelNumNow.text = ColorLabel.GetColorText(ColorLabel.EColor.eWhite,		num.ToString("000"));
		}

		m_LabelNumMax.text = "/" + ColorLabel.GetColorText(ColorLabel.EColor.eWhite,	max.ToString("000"));

		// コイン枚数.
		m_LabelNumCoin.text = GameMng.Inst.PlayerInfo.Value.Coin.ToString();


		int nGearNow	= GameMng.Inst.PlayerInfo.Equip.EquipItemsCount;
		int nGearMax	= 500;
		// Enum value 1 is used when the equipment limit is reached, 0 otherwise.
		ColorLabel.EColor nGearNowColor = (ColorLabel.EColor)(GameMng.Inst.PlayerInfo.Equip.IsLimitEquipItems ? 1 : 0);

		m_Label_GearNow.text = ColorLabel.GetColorText( nGearNowColor			, nGearNow	.ToString("000"));
		m_Label_GearMax.text = "/" + nGearMax.ToString("000");
	}
}
