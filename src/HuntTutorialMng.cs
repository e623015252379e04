/// <summary>
/// ハントのチュートリアル進行。チュートリアルでは自分のカードが敵として出て、全部倒すと終わる。
/// </summary>
public class HuntTutorialMng
{
	/// <summary>この枚数を倒した時に、次のチュートリアル (敵の攻撃) を見せる</summary>
	public const int ATTACKER_INDEX = 1;

	public int CardGetCount { get; private set; }

	/// <summary>
	/// Compared against the player's current card count on every read, so the end point follows
	/// that count. With zero cards the hunt counts as ended at once, since 0 &gt;= 0.
	/// </summary>
	public bool IsEndHunt { get { return CardGetCount >= GetHuntCount(); } }

	public void Init()
	{
		CardGetCount = 0;
	}

	public void AddHuntCount()
	{
		CardGetCount++;
	}

	/// <summary>チュートリアルの敵の数 (自分のカードの枚数)</summary>
	public int GetHuntCount()
	{
		return GameMng.Inst.PlayerInfo.Card.Num;
	}
}
