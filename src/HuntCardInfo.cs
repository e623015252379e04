/*
 * Holds one hunt card that becomes an enemy. The normal constructor copies the server card data:
 * HP, index, bonus and break timing, and the casino drum. The tutorial constructor uses the
 * player's own card with a fixed 100 HP. Both take the template, rank and silhouette from the card
 * master through Set.
 */
using ZALDENEX.Net;

/// <summary>
/// ハントに出てくる1枚のカード (敵1体) の情報。
/// </summary>
public class HuntCardInfo
{
	private const int TUTORIAL_HP = 100;		// チュートリアルの敵HP

	public int CardTemplateID { get; private set; }
	public int BaseCardID { get; private set; }			// 表示するカード
	public int Index { get; private set; }				// ハントカードindex (HUNT_ENDで送る)
	public int ExtendLotIndex { get; private set; }		// 特殊効果の抽選index (-1:無し)
	public bool IsEquipped { get; private set; }
	public CardDefine.ERank Rank { get; private set; }
	public int Silhouette { get; private set; }
	public int Hp { get; private set; }
	public bool IsBonus { get; private set; }			// 倒すと10秒延長
	public bool IsBreakable { get; private set; }		// ブレイクする
	public float BreakSec { get; private set; }			// ブレイクしている時間
	public float BreakInterval { get; private set; }	// ブレイクの間隔
	public int CasinoIndex { get; private set; }		// カジノドラムindex
	public RocCasinoDrum Drum { get; private set; }		// カジノドラム (無ければnull)

	public HuntCardInfo( Tm_card_list tm, RocHuntCard card, int casinoIdx, RocCasinoDrum drum )
	{
		Set( tm );
		Index = card.HuntCardIndex;
		ExtendLotIndex = card.SupplyLotIndex;
		IsEquipped = card.IsEquipped0 != 0;
		Hp = card.Hp;
		IsBonus = card.Extend10sec != 0;
		IsBreakable = card.ExtendBreak != 0;
		BreakSec = card.BreakSec;
		BreakInterval = card.BreakInterval;
		CasinoIndex = casinoIdx;
		Drum = drum;
	}

	/// <summary>チュートリアル用: 自分のカードが敵になる</summary>
	public HuntCardInfo( Tm_card_list tm, CardInfo card )
	{
		Set( tm );
		// The tutorial card has no extra-effect lottery. Its index, bonus and break settings stay
		// at their defaults, so it never breaks unless SetBreak forces it.
		ExtendLotIndex = -1;
		IsEquipped = card.IsEquipped;
		Hp = TUTORIAL_HP;
	}

	private void Set( Tm_card_list tm )
	{
		CardTemplateID = tm.card_template_id;
		// The display card starts as the template itself.
		BaseCardID = tm.card_template_id;
		Rank = (CardDefine.ERank)tm.rarity;
		Silhouette = tm.silhouette;
	}
}
