/// <summary>
/// 合成(デッドマン)画面のチュートリアル。今の段階(TutorialDefine.ETutorialEvent の値)を持つ。
/// </summary>
public class MergeTutorialMng
{
	/// <summary>
	/// The step this screen is on. After Init it equals the global done value, and each Next call
	/// adds one to it.
	/// </summary>
	public int TutorialStep { get; private set; }

	// サーバーで済んでいる段階から始める。合成・覚醒の前ならハブのボタンを押す段階へ進める
	public void Init()
	{
		int done = TutorialMng.Inst.GetDone();
		if( done == (int)TutorialDefine.ETutorialEvent.eBeforeMerge || done == (int)TutorialDefine.ETutorialEvent.eBeforeCocktail )
		{
			TutorialMng.Inst.Done();
		}
		TutorialStep = TutorialMng.Inst.GetDone();
	}

	// 今の段階を済ませて次へ。リビジョンが進んだ後(全体の段階が別)はこの画面の段階だけ進める
	public void Next()
	{
		// The global Done is called only while the global step still matches this screen's step.
		// Otherwise only the local counter moves, so the two can drift apart.
		if( TutorialMng.Inst.GetDone() == TutorialStep )
		{
			TutorialMng.Inst.Done();
		}
		TutorialStep++;
	}
}
