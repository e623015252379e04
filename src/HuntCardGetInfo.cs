/// <summary>
/// 倒して獲得したカード。倒し方と、倒すまでの弾数・時間を持つ。
/// </summary>
public class HuntCardGetInfo
{
	public HuntCardInfo HuntCardInfo { get; private set; }
	public HuntDefine.EResType ResType { get; private set; }
	public int HitCount { get; private set; }		// 当てた弾数
	/// <summary>
	/// Not set by the constructor; it starts at 0 and grows only through AddHuntTime.
	/// </summary>
	public int HuntTime { get; private set; }		// 獲得したハント経過時間(秒)

	public HuntCardGetInfo( HuntCardInfo info, HuntDefine.EResType resType, int hitCount )
	{
		HuntCardInfo = info;
		ResType = resType;
		HitCount = hitCount;
	}

	public void AddHuntTime( int time )
	{
		// Adds rather than replaces, so repeated calls accumulate.
		HuntTime += time;
	}
}
