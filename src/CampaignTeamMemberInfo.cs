/*
 * Wraps one team member record from the server. UpdateFrom replaces the whole record, and each
 * property reads it on access, decoding the name every time.
 */
using ZALDENEX.Net;

/// <summary>
/// キャンペーンのチームメンバー1人
/// </summary>
public class CampaignTeamMemberInfo
{
	private RocCampaignTeamMember m_Roc;

	public int PlayerId		{ get { return m_Roc.PlayerId; } }
	public int PlayerIcon	{ get { return m_Roc.PlayerIcon; } }
	public int Level		{ get { return m_Roc.Level; } }
	/// <summary>名前は UTF-8 の Base64 で届くので読むたびに戻す</summary>
	public string PlayerName	{ get { return ZALDENEXNetAPI.UTF8Base64ToString( m_Roc.PlayerName ); } }

	/// <summary>
	/// quest での達成数の表示文字列。クエストの種別(ハント/ミッション)のカウンタの和。
	/// </summary>
	public string SetProgressNum( CampaignQuestInfo quest )
	{
		RocCampaignTeamMember r = m_Roc;
		// Mission counters are the default; only a non-null hunt quest switches to the hunt sum,
		// so a null quest shows mission progress.
		int num = r.MissionEventCount + r.MissionEnemyCount;
		if( quest != null && quest.Type == QuestDefine.EType.eHunt )
		{
			num = r.HuntZombieCount + r.HuntGimmickCount + r.HuntSilhouette0Count + r.HuntSilhouette1Count
				+ r.HuntSilhouette2Count + r.HuntCardCount + r.HuntRarityCount + r.HuntAttributeCount;
		}
		return num.ToString();
	}

	public void UpdateFrom( RocCampaignTeamMember roc )
	{
		m_Roc = roc;
	}
}
