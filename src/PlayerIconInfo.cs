/*
 * Keeps the player's unlocked icons in an array that each icon list response rebuilds in full.
 * Init or Reset sets an empty array before any lookup, and both checks scan for the first entry
 * with the given template ID.
 */
using ZALDENEX.Net;

// プレイヤーアイコン所持情報
public class PlayerIconInfo
{
	private IconInfo[] m_IconAry;

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init()
	{
		Reset();
	}

	/// <summary>
	/// 破棄（Dispose）
	/// </summary>
	public void Dispose()
	{
		if(m_IconAry != null)
		{
			for(int i = 0; i < m_IconAry.Length; ++i)
			{
				if(m_IconAry[i] != null)
				{
					m_IconAry[i] = null;
				}
			}
			m_IconAry = null;
		}
	}

	/// <summary>
	/// リセット.
	/// </summary>
	public void Reset()
	{
		m_IconAry = new IconInfo[0];
	}

	// アンロック確認
	public bool CheckUnLock(int templateID)
	{
		bool ret = false;
		for (int i = 0; i < m_IconAry.Length; ++i)
		{
			if (m_IconAry[i].IconTemplateId == templateID)
			{
				ret = true;
				break;
			}
		}

		return ret;
	}

	// 変更時の新規確認
	public bool CheckNeverSet(int templateID)
	{
		bool ret = false;
		for(int i = 0; i < m_IconAry.Length; ++i)
		{
			if(m_IconAry[i].IconTemplateId == templateID)
			{
				// Only the first entry with the template ID is checked, and true needs a nonzero
				// IsNew; an icon not held gives false.
				if (m_IconAry[i].IsNew != 0)
				{
					ret = true;
				}
				break;
			}
		}

		return ret;
	}

	/// <summary>
	/// データ情報取得して更新.
	/// </summary>
	public void UpdateFrom(RocIconList rocIconList)
	{
		// A null response leaves the current icons unchanged.
		if (rocIconList == null)
		{
			return;
		}

		m_IconAry = new IconInfo[rocIconList.IconList.Length];
		for(int i = 0; i < m_IconAry.Length; ++i)
		{
			m_IconAry[i] = IconInfo.CreateIcon(rocIconList.IconList[i]);
		}
	}

    /// <summary>
    /// データ情報取得して更新.
    /// </summary>
    public void UpdateFrom(RocIcon rocIcon)
    {
    }
}
