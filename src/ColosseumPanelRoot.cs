/*
 * Builds and drives the scrolling list of colosseum league panels. Init creates one panel per
 * league from a prefab, picking the league count and data from the tutorial or the colosseum
 * manager. Card battle mode creates none. Each panel's events are routed to SceneColosseum.
 * EntryLeague hides every panel except the chosen one and animates it. isScaling stays true from
 * EntryLeague until the panel's DidScaling event, which blocks controller input meanwhile.
 */
using UnityEngine;

public class ColosseumPanelRoot : MonoBehaviour
{
	public bool isScaling { get; private set; }

	//-------------------------------------------------
	// Init
	// テーブル情報から、そのリーグに関するパネルを作成
	//-------------------------------------------------
	public void Init()
	{
		isScaling = false;
		SceneColosseum scene = GameMng.Inst.ThisScene<SceneColosseum> ();

		// grid取得
		UIGrid grid = transform.FindChild("Grid").gameObject.GetComponent<UIGrid>();
		
		//リーグの総数を取得
		int leagueNum = 0;
		//カード合戦はリーグ一個だけ
		if ( !GameMng.Inst.ColosseumMng.IsCardBattle () )
		{
			//チュートリアルがまだ行われていない場合
			if(TutorialMng.Inst.IsExec())
				leagueNum = ColosseumTutorialMng.LEAGUE_NUM;
			else
				leagueNum = GameMng.Inst.ColosseumMng.GetLeagueNum ();
		}
		
		//パネルを読み込み
		GameObject panelPrefab =  MCSceneAssets.Load("Colosseum/UILeaguePanel") as GameObject;
		//パネルを指定した数生成
		GameObject panelObject  = null;
		UIColosseumLeaguePnl leaguePanelScript = null;
		
		//リーグ数分
		for(int i=0;i<leagueNum;i++) 
		{
			//パネルを作成(Prefabから）
			panelObject = (GameObject)GameObject.Instantiate(panelPrefab);
			// Four-digit names such as League0007 keep order by name equal to index order when the
			// grid sorts.
			panelObject.name = "League" + i.ToString("0000");
			// 情報の取得
			ColosseumLeagueBase leagueInfo = null;
			leaguePanelScript = panelObject.GetComponent< UIColosseumLeaguePnl >();
			if(TutorialMng.Inst.IsEnd) 
			{
				leagueInfo = GameMng.Inst.ColosseumMng.GetLeagueInfoByIdx ( i );
			} 
			else 
			{
				leagueInfo = new ColosseumTutorialLeagueInfo(i);
			}

			if ( leagueInfo != null && leagueInfo.IsJoin () )
			{
				// The joined league gets a "_" prefix, which changes where the sorted grid places
				// it.
				panelObject.name = "_" + panelObject.name;
			}
			
			leaguePanelScript.Init ( i, grid.gameObject, leagueInfo, null );
			SetPanelDelegate ( leaguePanelScript, scene );
		}
		
		//一番上のパネルが見えるように、あらためてリセット位置設定.
		transform.GetComponentInChildren<UIDraggablePanel >().ResetPosition();
		
		//格子状態を再計算.
		grid.maxPerLine = leagueNum;
		// maxPerLine set to the league count puts all panels on a single line of the grid.
		grid.sorted		= true;
		grid.Reposition();

	}

	//-------------------------------------------------
	// SetEntryLeagueDisplay
	//-------------------------------------------------
	private void SetEntryLeagueDisplay()
	{
		ColosseumLeagueInfo leagueInfo	= GameMng.Inst.ColosseumMng.GetJoinLeagueInfo ();
		if ( leagueInfo == null ) return;

		UIGrid grid						= GetComponentInChildren<UIGrid>();
		UIPanel myPanel					= GetComponent<UIPanel>();

		// Moves the list so the joined league's row fits inside the clip area. For example, with
		// clip height 400, cell height 100 at scale 1 and DisplayIndex 4: entryOffset is 500 and
		// maxOffset is -100. The list then shifts by 100 and the clip centre moves by the same
		// amount to stay in place on screen.
		float maxClipY					= myPanel.clipRange.w;
		float cellOffset				= grid.cellHeight	* grid.transform.localScale.y;
		float entryOffset				= ( leagueInfo.DisplayIndex + 1 ) * cellOffset;

		float maxOffset					= maxClipY - entryOffset;
		if ( maxOffset >= 0 ) return;
		
		transform.localPosition			+= new Vector3 ( 0f, -maxOffset, 0f );
		myPanel.clipRange				= new Vector4( myPanel.clipRange.x, -transform.localPosition.y, myPanel.clipRange.z, myPanel.clipRange.w ); 
	}

	//-------------------------------------------------
	// SetPanelDelegate
	// 引数：パネルスクリプト
	//-------------------------------------------------
	private void SetPanelDelegate( UIColosseumLeaguePnl com, SceneColosseum scene )
	{
		com.DidCheckReward += () => {
			// The reward view expects a real league and casts Info to ColosseumLeagueInfo.
			scene.WebView_Reward( (ColosseumLeagueInfo)com.Info );
		};
		com.DidEntry += ( ColosseumLeagueBase info ) => {
			scene.EntryLeague( info );
		};
		com.DidScaling += () => {
			// Once the scale animation ends the moving panel hides itself and input is released.
			scene.ScaleEnd();
			com.SetDisp ( false );
			isScaling = false;
		};
	}
	
	public void EntryLeague(ColosseumLeagueBase leagueInfo)
	{
		//コントローラー入力を抑止
		isScaling = true;
		//このシーンのクリッピングを無効にする
		UIPanel myPanel = this.gameObject.GetComponent<UIPanel>();
		
		//パネルオブジェクトのあつまった親の情報を参照
		UIColosseumLeaguePnl[] panels = FindObjectsOfType(typeof(UIColosseumLeaguePnl)) as UIColosseumLeaguePnl[];
		// The panel moves toward the combined local offset of this root and its parent.
		Vector3 parentPosition = transform.localPosition + transform.parent.localPosition;

		if (TutorialMng.Inst.IsExec())
		{
			foreach (UIColosseumLeaguePnl leaguePanelScript in panels) 
			{
				// In the tutorial only the panel at index 0 stays, with its icon hidden, and
				// moves.
				if(leaguePanelScript.Index != 0) 
				{
					leaguePanelScript.SetDisp(false);
				}
				else 
				{
					leaguePanelScript.SetDispIcon(false);
					leaguePanelScript.PlayMove (parentPosition);
				}
			}
		} 
		else 
		{
			foreach (UIColosseumLeaguePnl leaguePanelScript in panels) 
			{
				// Panels without league data, or for another league, are hidden; the one whose
				// Index matches moves.
				if (leaguePanelScript.Info == null)
					leaguePanelScript.SetDisp ( false );
				else if(leaguePanelScript.Info.Index != leagueInfo.Index) 
					leaguePanelScript.SetDisp ( false );
				else 
					leaguePanelScript.PlayMove ( parentPosition );
			}
		}
		
		// 移動後に、このシーンは使わないので、リーグ表内をタッチしないようする
		myPanel.clipping = UIDrawCall.Clipping.None;
	}
}
