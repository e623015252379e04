/*
 * Shows the player's league grade: rank sprite, points, rank, wins and losses, remaining battles,
 * deck attack average and total wins. Open instantiates the prefab, attaches this component and
 * fills it either from fixed tutorial values or from league info. Both fill paths end in OpenAnim,
 * which sets up the sprites and fades the panel in.
 */
using UnityEngine;

public class UIColosseumGrade : MCView,System.IDisposable
{
    public UIColosseumGrade()
    {
    }

    public static UIColosseumGrade Open(ColosseumLeagueInfo info)
    {
        GameObject obj = Instantiate(MCSceneAssets.Load(PrefabRoot.BoneyardLoc + "UIColLeagueGrade")) as GameObject;
        // The component is added at runtime rather than taken from the prefab.
        UIColosseumGrade _panel = obj.AddComponent<UIColosseumGrade>();
        // The tutorial check comes first, so info is not read while the tutorial runs.
        if( TutorialMng.Inst.IsExec() ) {
            _panel.InitTutorial();
        } else {
            _panel.Init(info);
        }

        return _panel;
    }

    public void Dispose()
    {
        Object.Destroy(gameObject);
    }


    public void InitTutorial()
    {
        // ラベルセッティング
        InitInternalLabel();

        string rankString = string.Empty;
        UISprite rankSprite = transform.FindChild("Panel/Window_value_Anchor/Window_value/Icon_Lank/Rank_Tex").gameObject.GetComponent<UISprite>();
        // The tutorial shows fixed values: this sprite, zero points, rank 1 and zero losses; only
        // the battle counts come from the tutorial state.
        rankSprite.spriteName = "Rank_SSS";
        rankSprite.MakePixelPerfect();
        rankString = "0";
        Labels["Label_GetPt"].text = LocalizeName.Quantity(0,"COLOSSEUM_RESULT_007", "COLOSSEUM_RESULT_007S");
        rankString = Localization.Localize(("COLOSSEUM_PLAYER_STATUS_00"));
        rankString = string.Format(rankString, "1");
        Labels["Label_rank"].text = rankString;
        Labels["Label_rank2"].text = string.Empty;
        Labels["Label_battle"].text = LocalizeName.Quantity(TutorialMng.Inst.Colosseum.GetBattleCount(), "COLOSSEUM_RESULT_004", "COLOSSEUM_RESULT_004S");
        Labels["Label_battle"].text += " " + LocalizeName.Quantity(0, "COLOSSEUM_RESULT_005", "COLOSSEUM_RESULT_005S");
        int RestCount = TutorialMng.Inst.Colosseum.GetRestBattleCount();
        Labels["Label_battle2"].text = "/" + LocalizeName.Quantity(RestCount, "COLOSSEUM_RESULT_006", "COLOSSEUM_RESULT_006S");
        Labels["Label_AtkAve"].text = GameMng.Inst.PlayerInfo.Deck.ArenaDeck.GetDeckAttackAverage().ToString();
        // Total wins in the tutorial is the tutorial battle count.
        Labels["Label_TotalWin"].text = Localization.Localize("ACCESS_PROFILE_000", new object[] { TutorialMng.Inst.Colosseum.GetBattleCount().ToString() });

        OpenAnim();
    }

    // パネル初期化
    public void Init(ColosseumLeagueInfo leagueInfo)
    {
        // ラベルセッティング
        InitInternalLabel();

        if (leagueInfo == null)
        {
            // A null argument falls back to GetJoinLeagueInfo.
            leagueInfo = GameMng.Inst.ColosseumMng.GetJoinLeagueInfo();
        }

        string rankString = string.Empty;

        // スプライトセッティング
        UISprite rankSprite = transform.FindChild("Panel/Window_value_Anchor/Window_value/Icon_Lank/Rank_Tex").gameObject.GetComponent<UISprite>();
        // A rank of zero or less passes PlayerCount to GetJudge in place of 0.
        if (leagueInfo.Rank <= 0)
        {
            rankSprite.spriteName = "Rank_" + GameMng.Inst.ColosseumMng.GetJudge(leagueInfo, false, leagueInfo.PlayerCount);
            rankSprite.MakePixelPerfect();
        }
        else
        {
            rankSprite.spriteName = "Rank_" + GameMng.Inst.ColosseumMng.GetJudge(leagueInfo, false, 0);
            rankSprite.MakePixelPerfect();
        }

        Labels["Label_GetPt"].text = LocalizeName.Quantity(leagueInfo.Point, "COLOSSEUM_RESULT_007", "COLOSSEUM_RESULT_007S");


        rankString = Localization.Localize(("COLOSSEUM_PLAYER_STATUS_00"));
        // Rank text follows the same rule: Rank 0 in a 30-player league shows 30, while Rank 4
        // shows 4.
        if (leagueInfo.Rank <= 0)
        {
            rankString = string.Format(rankString, leagueInfo.PlayerCount.ToString());
        }
        else
        {
            rankString = string.Format(rankString, leagueInfo.Rank.ToString());
        }
        Labels["Label_rank"].text = rankString;
        Labels["Label_rank2"].text = string.Empty;
        Labels["Label_battle"].text = LocalizeName.Quantity(leagueInfo.Win, "COLOSSEUM_RESULT_004", "COLOSSEUM_RESULT_004S");
        Labels["Label_battle"].text += " " + LocalizeName.Quantity(leagueInfo.Lose, "COLOSSEUM_RESULT_005", "COLOSSEUM_RESULT_005S");
        // Least fills the slot that the tutorial fills with its remaining battle count.
        Labels["Label_battle2"].text = "/" + LocalizeName.Quantity(leagueInfo.Least, "COLOSSEUM_RESULT_006", "COLOSSEUM_RESULT_006S");
        Labels["Label_AtkAve"].text = GameMng.Inst.PlayerInfo.Deck.ArenaDeck.GetDeckAttackAverage().ToString();
        Labels["Label_TotalWin"].text = Localization.Localize("ACCESS_PROFILE_000", new object[] { GameMng.Inst.ColosseumMng.TotalWinCount } );

        OpenAnim();
    }

    private void OpenAnim()
    {
        // Sprites are set up here, after the labels, for both fill paths.
        InitInternalSprite();
        // Fades the Panel child in with the league open delay and duration constants.
        TweenAnim.AlphaIn(transform.FindChild("Panel").gameObject, ColosseumDefine.LEAGUE_OPEN_DELAY, ColosseumDefine.LEAGUE_OPEN_DURATION);
    }
}
