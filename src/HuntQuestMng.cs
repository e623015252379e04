/*
 * Gathers per-hunt statistics as silhouette and index lists plus two counters. HuntInit must run
 * at the start of each hunt, because nothing else clears them. GetSendInfo packages the kill,
 * bonus, break and gimmick lists with the damage and miss counts, while the lottery and
 * casino-drum indexes are read separately as arrays.
 */
using System.Collections.Generic;

/// <summary>
/// ハント中の統計(クエスト判定用)。HuntInit で空にし、ハント終了時に GetSendInfo で送る。
/// </summary>
public class HuntQuestMng
{
	private List<int> m_Killed = new List<int>();
	private List<int> m_Bonus = new List<int>();
	private List<int> m_Break = new List<int>();
	private List<int> m_Gimmick = new List<int>();
	private List<int> m_LotIndex = new List<int>();
	private List<int> m_CasinoDrum = new List<int>();
	private int m_DamageCount;
	private int m_MissShotCount;

	public void HuntInit()
	{
		m_Killed.Clear();
		m_Bonus.Clear();
		m_Break.Clear();
		m_Gimmick.Clear();
		m_LotIndex.Clear();
		m_CasinoDrum.Clear();
		m_DamageCount = 0;
		m_MissShotCount = 0;
	}

	public void Add_Killed( int silhouette )					{ m_Killed.Add( silhouette ); }
	/// <summary>
	/// Taking the flag lets callers report every kill while only bonus ones are recorded.
	/// </summary>
	public void Add_Bonus( bool isBonus, int silhouette )		{ if( isBonus ) m_Bonus.Add( silhouette ); }
	public void Add_Break( bool isBreak, int silhouette )		{ if( isBreak ) m_Break.Add( silhouette ); }
	public void Add_Gimmick( int silhouette )					{ m_Gimmick.Add( silhouette ); }
	/// <summary>救済(くじ)で選んだカードのindex</summary>
	public void Add_LotIndex( int index )						{ m_LotIndex.Add( index ); }
	public void Add_Damage()									{ m_DamageCount++; }
	public void Add_MissShot()									{ m_MissShotCount++; }

	public SendHuntInfo GetSendInfo()
	{
		return new SendHuntInfo( m_Killed, m_Bonus, m_Break, m_Gimmick, m_DamageCount, m_MissShotCount );
	}

	public void Add_CasinoDrum( int index )
	{
		m_CasinoDrum.Add( index );
	}

	/// <summary>カジノのドラムで止めたindex</summary>
	public int[] GetCasinoDrumIndexList()
	{
		// ToArray returns a snapshot, so later additions don't change it.
		return m_CasinoDrum.ToArray();
	}

	public int[] GetLotIndexList()
	{
		return m_LotIndex.ToArray();
	}
}
