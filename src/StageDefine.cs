/// <summary>
/// ステージ番号。値は HuntDefine.EStage (ステージギミック) と同じ。
/// </summary>
public class StageDefine
{
	public enum eStage
	{
		eSumiceTown = (int)HuntDefine.EStage.eSumiceTown,
		eSumiceCastle = (int)HuntDefine.EStage.eSumiceCastle,
	}
}
