/// <summary>
/// プレゼントの定義
/// </summary>
public class PresentDefine
{
	/// <summary>プレゼント内容の種別(マスターの present_type と同じ値)</summary>
	public enum EPresentType
	{
		eCard = 1,
		eRandomCard = 14,
		eRankUpTicket = 15,
	}
}
