/// <summary>
/// ミッションのイベント用UI(分岐のコインボタン、キャンプ、弱い部屋の表示、戦闘スキップ案内)
/// </summary>
public class MEventUIMng
{
	public enum EEvent
	{
		eBrunch,		// 分岐(コインボタン)
		eCamp,			// キャンプ
		eBattle_Weak,	// 弱い部屋
	}

	public enum EBtn
	{
		eNone,
		eCoin,			// コイントス
	}

	/// <summary>表示中のイベントUI(無ければ null)</summary>
	public EEvent? DispEvent { get; private set; }
	/// <summary>表示中のUIにボタンがあるか</summary>
	public bool isBtn { get; private set; }
	public bool isCoinEnable { get; set; }
	public EBtn TapBtn { get; private set; }
	public bool isDispSkipBattle { get; private set; }
	public bool isDispCoinTossEnd { get; private set; }

	public void Disp( EEvent evt, bool isBtn = true )
	{
		DispEvent = evt;
		this.isBtn = isBtn;
		// Showing a UI clears any tap left over from the previous one.
		ResetTap();
	}

	public void Undisp()
	{
		DispEvent = null;
		isBtn = false;
		ResetTap();
	}

	public void ResetTap()
	{
		TapBtn = EBtn.eNone;
	}

	/// <summary>ボタンが押された(コインは使えるときだけ)</summary>
	public void Tap( EBtn btn )
	{
		// A coin tap is dropped unless coins are allowed and the shown UI has buttons; any other
		// button is always taken.
		if( btn == EBtn.eCoin && !( isCoinEnable && isBtn ) )
		{
			return;
		}
		TapBtn = btn;
	}

	public void Disp_SkipBattle( bool disp )
	{
		// The skip-battle and coin-toss-end flags are independent of DispEvent, and Undisp does
		// not clear them.
		isDispSkipBattle = disp;
	}

	public void Disp_CoinTossEnd( bool disp )
	{
		isDispCoinTossEnd = disp;
	}
}
