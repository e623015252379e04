/// <summary>
/// 合成(デッドマン)画面のチュートリアル。今の段階(TutorialDefine.ETutorialEvent の値)を持つ。
/// </summary>
public class MergeTutorialMng
{
	public int TutorialStep { get; private set; }

	// サーバーで済んでいる段階から始める
	public void Init()
	{
		TutorialStep = TutorialMng.Inst.GetDone();
	}
}
