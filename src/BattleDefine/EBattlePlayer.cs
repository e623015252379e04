namespace BattleDefine
{
	/// <summary>バトルの陣営。値0と1は添字としても使う</summary>
	public enum EBattlePlayer
	{
		ePlayer1 = 0,	// 自分
		ePlayer2 = 1,	// 相手
	}
}
