/// <summary>
/// ミッションの3D演出(敵の出現)の管理
/// </summary>
public class M3DDirectionMng
{
	public MEnemyAnimMng EnmAnimMng { get; private set; }

	public void Init()
	{
		// Each Init makes a new enemy animation manager, dropping the previous one's state.
		EnmAnimMng = new MEnemyAnimMng();
	}
}
