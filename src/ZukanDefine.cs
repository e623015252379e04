/// <summary>
/// 図鑑の定義
/// </summary>
public class ZukanDefine
{
	/// <summary>図鑑ページ完成報酬の状態: 初回報酬を受け取り済み</summary>
	public const int BONUS_STATE_FIRST_ISSUED = 1;

	/// <summary>図鑑画面の表示状態(目次・カード一覧・詳細)</summary>
	public enum ECollectState
	{
		eIndex,
		eCardList,
		eDetail,
	}
}
