/*
 * Holds a player's fame level and experience; UpdateFrom overwrites both from each RocPlayerSync,
 * and the default constructor gives zero for both.
 */
using ZALDENEX.Net;

public class FameLevel
{
	public FameLevel() : this(0, 0)
	{
	}

	public FameLevel(int level, int exp)
	{
		Level = level;
		Exp = exp;
	}

	public int Level
	{
		get
		{
			return m_Level;
		}
		set
		{
			m_Level = value;
		}
	}
	private int m_Level = 1;
	public int Exp {get;set;}

	public void UpdateFrom(RocPlayerSync rocPlayerSync)
	{
		Level = rocPlayerSync.FameLevel;
		Exp = rocPlayerSync.FameExp;
	}
}
