/*
 * Open needs a joined league; without one it shows a dialog and stops. Otherwise it loads both
 * prefabs if they are not loaded yet and asks the server for ranking page 0 of that league. On a
 * good reply it instantiates the window and has Init build one row per ranker under the grid. An
 * error reply leaves nothing on screen.
 */
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// 参加中リーグのランキング(COLOSSEUM_RANKING, 1ページ目). One row per ranker: place, name and
/// points; the player's own place in the heading.
/// </summary>
public class RankingWnd : MonoBehaviour
{
	/// <summary>
	/// These fields are static, so all windows share the prefabs that Load reads once.
	/// </summary>
	private static GameObject s_Prefab;
	private static GameObject s_RowPrefab;

	/// <summary>ウィンドウのプレハブを読み込んでおく</summary>
	public static void Load()
	{
		s_Prefab	= MCSceneAssets.Load( "Colosseum/UIColRankingWnd" );
		s_RowPrefab	= MCSceneAssets.Load( "Colosseum/UIColRankingRow" );
	}

	public static void Open()
	{
		ColosseumLeagueInfo info = GameMng.Inst.ColosseumMng.GetJoinLeagueInfo();
		if( info == null )
		{
			Dialog_SystemOk dialog = Dialog_SystemOk.Open( "SYSTEMPOP_COLISEUM_RANKING_00", true, true, true );
			dialog.DidOk += () => { dialog.Dispose(); };
			return;
		}
		if( s_Prefab == null )
		{
			Load();
		}
		ReqApiColosseumRanking req = (ReqApiColosseumRanking)NetCommand.REQ_API_COLOSSEUM_RANKING.ToRequest();
		req.colosseum_id = info.ColosseumID;
		req.league_index = info.Index;
		req.page_index = 0;
		req.ConnectToServer( ( res ) =>
		{
			RocColosseumRankingList list = res.Find( ServerClassCode.RocColosseumRankingList ) as RocColosseumRankingList;
			if( res.IsError || list == null )
			{
				return;
			}
			GameObject obj = Object.Instantiate( s_Prefab ) as GameObject;
			obj.GetComponent<RankingWnd>().Init( list );
		});
	}

	private void Init( RocColosseumRankingList list )
	{
		transform.FindChild( "Label_PlayerRank" ).GetComponent<UILabel>().text = Localization.Localize( "COLOSSEUM_PLAYER_STATUS_00", list.PlayerRank );
		UIGrid grid = transform.FindChild( "Grid" ).GetComponent<UIGrid>();
		// A missing ranking list is treated as empty, which gives a window with only the heading.
		RocColosseumRanking[] rankers = ( list.RankingList != null ) ? list.RankingList : new RocColosseumRanking[0];
		for( int i = 0; i < rankers.Length; ++i )
		{
			GameObject row = Object.Instantiate( s_RowPrefab ) as GameObject;
			// The format string pads the row number with zeros: row 7 is named row_007.
			row.name = i.ToString( "row_000" );
			ParentChild.MakeParentChild( grid.gameObject, row );
			row.transform.FindChild( "Label_Rank" ).GetComponent<UILabel>().text = rankers[i].Rank.ToString();
			row.transform.FindChild( "Label_Name" ).GetComponent<UILabel>().text = rankers[i].PlayerName;
			row.transform.FindChild( "Label_Point" ).GetComponent<UILabel>().text = LocalizeName.Quantity( rankers[i].Point, "COLOSSEUM_RESULT_000", "COLOSSEUM_RESULT_000S" );
		}
		// Reposition runs once after all rows are parented, so the grid lays them out together.
		grid.Reposition();
	}

	/// <summary>閉じるボタン</summary>
	private void OnClose()
	{
		Destroy( gameObject );
	}
}
