/*
 * Builds a league-choice window either from the active colosseum rule (template id 0) or from the
 * league list of a given colosseum template. SetLeague instantiates one button per league into a
 * grid, spaces the grid and stretches the background. Init then opens the dialog with its buttons
 * disabled until the open animation finishes. A button press, or SingleLeagueSettings when only
 * one league exists, routes a league number through onLeagueName into DidTap and disposes the
 * window.
 */
using System;
using System.Linq;
using UnityEngine;
using ZALDENEX.Net;

public class UIVariablLeagueWnd : UIColosseumTypeWnd
{
	// 1画面に表示できるリーグの最大数
    private const int DISPLAY_LEAGUE_NUM = 5;
	[SerializeField]
	private UIVariableLeagueBtn _BtnPrefab;
	[SerializeField]
	private UIGrid _Grid;
	[SerializeField]
	private GameObject _Header;

	[SerializeField]
	private float _HeightInterval = 100f;

    public bool HeaderVisible
    {
        set { _Header.SetActive(value); }
    }

	// リーグ選択ダイアログを表示
	public static UIVariablLeagueWnd OpenVariable()
	{
		GameObject obj = GameObject.Instantiate( MCSceneAssets.Load( PrefabRoot.EditRoot + "EditWnd/UILeagueVariableWnd" ) ) as GameObject;
		UIVariablLeagueWnd result = obj.GetComponent<UIVariablLeagueWnd>();
		// Template id 0 selects the active colosseum rule as the source of leagues.
		result.Init(0);
		return result;
	}

	// リーグ選択ダイアログを表示
	public static UIVariablLeagueWnd OpenVariableByTemplateId( int colosseumTemplateId )
	{
		GameObject obj = GameObject.Instantiate( MCSceneAssets.Load( PrefabRoot.EditRoot + "EditWnd/UILeagueVariableWnd" ) ) as GameObject;
		UIVariablLeagueWnd result = obj.GetComponent<UIVariablLeagueWnd>();
		result.Init(colosseumTemplateId);
		return result;
	}

	public override void Init()
	{
		Init(0);
	}

	private void Init(int colosseumTemplateId = 0)
	{
		InitInternalSprite();
		SetLeague(colosseumTemplateId);


        InitInternalButton(false);

        // リーグ数が1の場合はダイアログを開かない
		if (colosseumTemplateId == 0)
		{
			ColosseumRuleInfo info = GameMng.Inst.ColosseumMng.ActiveInfo;
			if (null != info && info.LeagueNum == 1)
			{
				// With one league no dialog is attached. SetLeague has already made the panel
				// transparent for this case.
				return;
			}
		}

        // オープン時の点滅を回避するために、ボタンを無効にしておく
        foreach( UIButtonMessage uiBtn in Buttons.Values )
        {
            // The buttons stay disabled until DidOpen fires after the open animation.
            uiBtn.SetEnable(false);
        }

        Dialog_DispAction dialog = gameObject.AddComponent<Dialog_DispAction>();
        dialog.Init(transform.FindChild("Anchor/Panel/Obj").gameObject);
        dialog.DidOpen = () =>
            {
                // 表示完了でボタン有効に
                foreach (UIButtonMessage uiBtn in Buttons.Values)
                {
                    uiBtn.SetEnable(true);
                }
            };
        dialog.DidClose = () =>
            {
                // Closing the dialog destroys the window.
                Destroy();
            };
        dialog.Open();

	}

	protected void SetLeague(int colosseumTemplateId = 0)
	{
        UIPanel panel = GetComponentInChildren<UIPanel>();
        
        // レベルチェックで存在しないボタンも含まれているので実際に配置できたボタン数をカウントしていく
        int btnCreateCount = 0;
// 複数存在しない時は表示しない
		if (colosseumTemplateId == 0)
		{
			ColosseumRuleInfo info = GameMng.Inst.ColosseumMng.ActiveInfo;
			if (null == info)
			{
				return;
			}
			if (info.LeagueNum == 1)
			{
                panel.alpha = 0;
           		return;
			}
			
			for (int i = 0; i < info.LeagueNum; ++i)
			{
				// Rules are taken in display order, and missing ones are skipped, so the button
				// count can be lower than LeagueNum.
				ColosseumRuleInfo.RuleDetail rule = info.GetRuleAtDisplayIdx(i);
				if (null == rule)
				{
					continue;
				}
				UIVariableLeagueBtn btn = UIVariableLeagueBtn.Instantiate( _BtnPrefab );
				btn.transform.parent = _Grid.transform;

				// Buttons are numbered by creation count, so names stay consecutive even when
				// rules are skipped.
				btn.Init(btnCreateCount++, rule.NameIdx );

				ButtonMessageReaction buttonMessage = btn.GetComponent<ButtonMessageReaction>();
                buttonMessage.DidCall = () =>
                    {
                        // The active-rule branch sends NameIdx. The template branch below sends
                        // league_index instead.
                        onLeagueName(rule.NameIdx.ToString());

                // 多重にボタンが押せてしまうので選択後全てのコライダーを消して対策
                Collider[] childColliders = _Grid.transform.GetComponentsInChildren<Collider>();
                foreach (Collider collider in childColliders)
                {
                    collider.enabled = false;
                }
                    };
			}
		}
		else
		{
			Tm_colosseum_league_list[] leagueLists = ZALDENEXApp.SharedInstance.ParamManager.GetTmColosseumLeagueList(colosseumTemplateId);
			for (int i = 0; i < leagueLists.Length; ++i)
			{
				Tm_colosseum_league_list list = leagueLists[i];
				UIVariableLeagueBtn btn = UIVariableLeagueBtn.Instantiate( _BtnPrefab );
				btn.transform.parent = _Grid.transform;

				btn.Init(btnCreateCount++, list.name_index );

				ButtonMessageReaction buttonMessage = btn.GetComponent<ButtonMessageReaction>();
				buttonMessage.DidCall = () =>
					{
						onLeagueName(list.league_index.ToString());

                // 多重にボタンが押せてしまうので選択後全てのコライダーを消して対策
                Collider[] childColliders = _Grid.transform.GetComponentsInChildren<Collider>();
                foreach (Collider collider in childColliders) 
                {
                    collider.enabled = false;
                }
					};
			}	
		}

        _Grid.cellHeight = _HeightInterval;
		// The background grows by at most five rows: seven buttons at the default 100 add 500 to
		// its y scale.
		_Grid.Reposition();
        // サイズ調整の為、背景スプライトを伸ばす処理を追加 

        this.Sprites["bg"].transform.localScale += new Vector3(0, Mathf.Min(btnCreateCount, DISPLAY_LEAGUE_NUM) * _HeightInterval, 0);
	}

    public override void SingleLeagueSettings()
    {
        ColosseumRuleInfo info = GameMng.Inst.ColosseumMng.ActiveInfo;
        // nullは入らないはず
        if( null == info )
        {
            return;
        }
        // カウントが1でない場合は不正
        if( info.LeagueNum != 1 )
        {
            return;
        }
        ColosseumRuleInfo.RuleDetail idx0rule = info.GetRuleAt(0);
        // Reaches the private onLeagueName through SendMessage. NameIdx 3 is sent as "03", which
        // onLeagueName parses back to 3.
        this.gameObject.SendMessage("onLeagueName", idx0rule.NameIdx.ToString("00"));

    }

    // 選択後処理
	private void onLeagueName(string nameIdx)
	{
		// Without a DidTap handler the choice is ignored and the window stays open.
		if (null != DidTap)
        {
        	// Parsed as a decimal integer and cast straight to ELeague, so the number must match
        	// the enum's values.
        	Int32 league = System.Convert.ToInt32(nameIdx);
            DidTap((ColosseumDefine.ELeague)league);
            Dispose();
        }
	}

}
