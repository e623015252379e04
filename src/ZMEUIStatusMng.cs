/// <summary>
/// 合成画面のステータスウィンドウ(左の詳細 L、中央の小 S、強化用 C)の開け閉め。表示するのは
/// シーンの母カード(無ければ初期化時のカード)。
/// </summary>
public class ZMEUIStatusMng
{
	private SceneZombieMergeEmpower	m_Scene;
	private MergeCardInfo			m_Card;

	public void Init( MergeCardInfo mergeCard, SceneZombieMergeEmpower scene )
	{
		m_Card = mergeCard;
		m_Scene = scene;
	}

	/// <summary>
	/// Closes all three windows first, so showing again leaves only the detail window open.
	/// </summary>
	public void SetDispAll( bool disp )
	{
		MUIStatus.CloseL();
		MUIStatus.CloseS();
		MUIStatus.CloseC();
		if( disp )
		{
			SetDisp_L( true );
		}
	}

	// 左の詳細(アビリティ初期化ボタン付き)
	public MUIStatus SetDisp_L( bool disp )
	{
		// Closing before opening keeps at most one L window; with disp false the method only
		// closes it and returns null.
		MUIStatus.CloseL();
		if( !disp )
		{
			return null;
		}
		MUIStatus wnd = MUIStatus.OpenL( true );
		wnd.SetDataL( Card );
		wnd.setAbilityResetButton( () => m_Scene.SetSubMode( ZombieMergeDefine.ESubMode.eAbirityReset ) );
		return wnd;
	}

	public MUIStatus SetDisp_s( bool disp, bool isSell )
	{
		MUIStatus.CloseS();
		if( !disp )
		{
			return null;
		}
		MUIStatus wnd = MUIStatus.OpenS( isSell );
		wnd.SetDataS( Card );
		return wnd;
	}

	public MUIStatus SetDisp_Empower( bool disp )
	{
		MUIStatus.CloseC();
		if( !disp )
		{
			return null;
		}
		MUIStatus wnd = MUIStatus.OpenC();
		wnd.SetDataC( Card );
		return wnd;
	}

	private MergeCardInfo Card
	{
		get
		{
			MergeCardDeck deck = m_Scene.GetMergeCardDeck();
			// Uses the deck's MergeBase when the scene has a deck with one, otherwise the card
			// given to Init. Because it is read on each open, each window shows the current base
			// card.
			return ( deck != null && deck.MergeBase != null ) ? deck.MergeBase : m_Card;
		}
	}
}
