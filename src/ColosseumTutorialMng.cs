/// <summary>
/// コロシアムチュートリアル: three scripted battles (TutorialDefine.COL_BATTLE_COUNT) against the
/// rivals of the tutorial deck table.
/// </summary>
public class ColosseumTutorialMng
{
	/// <summary>チュートリアルで表示するリーグ数(初心者・中級者・熟練者)</summary>
	public static readonly int LEAGUE_NUM = 3;

	/// <summary>
	/// Stays between 0 and COL_BATTLE_COUNT, because SetBattleIdx stops at the limit and
	/// SetBattleEnd sets exactly the limit.
	/// </summary>
	private int m_BattleIdx = 0;	// 終えた対戦数

	public ColosseumTutorialMng()
	{
		BattleMng = new BattleMng();
	}

	public BattleMng BattleMng { get; private set; }
	/// <summary>対戦相手のボーナスポイントの合計</summary>
	public int BonusPoint { get; private set; }
	/// <summary>次のバトルの相手デッキ(Load で決まる)</summary>
	public ZALDENEX.Net.TutorialBattleDeck_list BattleDeck { get; private set; }

	/// <summary>チュートリアル全体の進行ステップ(TutorialDefine.ETutorialEvent)</summary>
	public int TutorialStep { get { return TutorialMng.Inst.TutorialStep; } }

	/// <summary>コロシアム画面に入るたび: the deck table is read once</summary>
	public void Init()
	{
		// The check is on the deck count, so a load that produced no decks is tried again on the
		// next entry.
		if( BattleMng.DeckNum == 0 )
		{
			BattleMng.Load();
		}
	}

	public int GetBattleCount()
	{
		return m_BattleIdx;
	}

	public int GetRestBattleCount()
	{
		// Example: with three battles and one done, this returns 2. The cap on m_BattleIdx keeps
		// it from going negative.
		return TutorialDefine.COL_BATTLE_COUNT - m_BattleIdx;
	}

	public bool IsBattleEnd()
	{
		return m_BattleIdx >= TutorialDefine.COL_BATTLE_COUNT;
	}

	/// <summary>対戦を済ませたことにする(チュートリアルの再開時)</summary>
	public void SetBattleEnd()
	{
		m_BattleIdx = TutorialDefine.COL_BATTLE_COUNT;
	}

	/// <summary>バトル回数を進める</summary>
	public void SetBattleIdx()
	{
		if( m_BattleIdx < TutorialDefine.COL_BATTLE_COUNT )
		{
			m_BattleIdx++;
		}
	}

	public void AddBonusPoint( int point )
	{
		// Points only accumulate; nothing in this class resets them.
		BonusPoint += point;
	}

	public ZALDENEX.Net.TutorialBattleDeck_list GetDeckInfo( int idx )
	{
		return BattleMng.GetDeck( idx );
	}

	/// <summary>相手(デッキIndex)のバトルを用意する。didEnd は相手のデッキがあれば true</summary>
	public void Load( int playerId, System.Action<bool> didEnd )
	{
		// playerId is passed straight to GetDeck as a deck index. A missing deck leaves BattleDeck
		// null, and didEnd receives false.
		BattleDeck = BattleMng.GetDeck( playerId );
		if( didEnd != null )
		{
			didEnd( BattleDeck != null );
		}
	}
}
