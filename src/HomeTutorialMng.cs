/// <summary>
/// ホームのチュートリアル: 今のチュートリアルの段階で押してよいフッターボタン(TutorialDefine.EBtn の並び)を決める
/// </summary>
public class HomeTutorialMng
{
	/// <summary>
	/// One flag per footer button, indexed by the TutorialDefine.EBtn value.
	/// </summary>
	private bool[] m_EnableBtn = new bool[TutorialDefine.BTN_NUM];

	/// <summary>
	/// 進行中のイベントの行き先のボタンだけを押せるようにする。チュートリアルが済んでいれば全部。
	/// </summary>
	public void UpdateTutorialBtn()
	{
		// The last completed step is read as an event value and mapped to the one button that
		// moves it forward.
		TutorialDefine.EBtn target = TargetBtn( (TutorialDefine.ETutorialEvent)TutorialMng.Inst.GetDone() );
		bool isEnd = TutorialMng.Inst.IsEnd;
		for( int i = 0; i < m_EnableBtn.Length; ++i )
		{
			// Every button is enabled once the tutorial has ended; before that, only the target
			// button is.
			m_EnableBtn[i] = isEnd || i == (int)target;
		}
	}

	/// <summary>index はフッターのボタン番号。範囲外は押せない。</summary>
	public bool GetEnableBtn( int index )
	{
		// Before the first UpdateTutorialBtn call, every flag is false, so no button is enabled.
		return index >= 0 && index < m_EnableBtn.Length && m_EnableBtn[index];
	}

	// イベントを進めるのに押すボタン
	private TutorialDefine.EBtn TargetBtn( TutorialDefine.ETutorialEvent step )
	{
		// Checks run in event order, so each threshold only covers steps past the earlier ones.
		// E.g. a step at or after eBeforeMission but before eDeckColEdit gives eQuest.
		if( step < TutorialDefine.ETutorialEvent.eBeforeFieldDeck )	return TutorialDefine.EBtn.eHunt;		// ハント1,2
		if( step < TutorialDefine.ETutorialEvent.eCardbattle )		return TutorialDefine.EBtn.eCard;		// フィールド編成
		if( step < TutorialDefine.ETutorialEvent.eBeforeMission )	return TutorialDefine.EBtn.eHunt;		// フィールドでの対決
		// This special case is checked before the quest range, so it takes precedence there.
		if( step == TutorialDefine.ETutorialEvent.eInColiseum && TutorialMng.Inst.IsDone( TutorialDefine.ETutorialRivision.eQuestComplete ) )	return TutorialDefine.EBtn.eColosseum;	// クエスト完了後: コロシアムで編成
		if( step < TutorialDefine.ETutorialEvent.eDeckColEdit )		return TutorialDefine.EBtn.eQuest;		// クエスト受注～ミッション
		if( step < TutorialDefine.ETutorialEvent.eBeforeMerge )		return TutorialDefine.EBtn.eColosseum;	// コロシアム編成・3戦
		if( step < TutorialDefine.ETutorialEvent.eBeforePrologue )	return TutorialDefine.EBtn.eCard;		// 合成・覚醒
		return TutorialDefine.EBtn.eHunt;															// プロローグ
	}
}
