using UnityEngine;


using System;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class UIColRivalPnl : MCView, IDisposable
{

    /// <summary>
    /// 事件ハンドラ
    /// </summary>
    public event Action<ColosseumRivalInfo, Action<bool>> DidEnter = null;

    /// <summary>
    /// ライバルのアイコン
    /// </summary>
    public GameObject ViewPsnPlayerInfoIcon;

    /// <summary>
    /// ライバル情報
    /// </summary>
    private ColosseumRivalInfo m_Info;

    public UIColRivalPnl()
    {
    }

    /// <summary>
    /// ボーナスポイントの点滅フェードイン・アウト開始遅延時間
    /// </summary>
    static readonly float BONUS_ALPHA_ANIM_DELAY = 0.0f;

    /// <summary>
    /// ボーナスポイントの点滅フェードイン・アウト時間
    /// </summary>
    static readonly float BONUS_ALPHA_ANIM_DURATION = 1.0f;

    /// <summary>
    /// 各ボーナスランク
    /// </summary>
    static readonly int[] BONUS_RANK = new int[] {
        100,
        50,
        20,
        10,
        5
    };

    public void Dispose()
    {
        DidEnter = null;
        UnityEngine.Object.Destroy(gameObject);
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name='rivalInfo'>
    /// Rival info.
    /// </param>
    public void Init(ColosseumRivalInfo rivalInfo)
    {
        m_Info = rivalInfo;

        InitInternalLabel();
        InitInternalButton();
        InitInternalSprite();

        CharaIconLoadApply _charaImg = transform.FindChild("Player_Face").gameObject.AddComponent<CharaIconLoadApply>();
        _charaImg.MY_CHARA = false;
        _charaImg.CHARA_NO = m_Info.Icon;

        IconFrameApply _iconFrame = transform.FindChild("ArenaRanker_BG").gameObject.GetComponent<IconFrameApply>();
        if (TutorialMng.Inst.IsEnd)
        {
            _iconFrame.SwitchDisp(rivalInfo.IsDeathRank);
        }
        else
        {
            _iconFrame.SwitchDisp(false);
        }

        Labels["Label_Attack"].text = m_Info.AverageStr;
        Labels["Label_Rank"].text = m_Info.RankStr;
        Labels["Label_Name"].text = m_Info.Name;
        Labels["Label_NameOfficial"].SetLavelWithScaling(m_Info.Name);

        bool isNPC = (m_Info.UserType == ColosseumDefine.EUserType.NPCUser);
        Labels["Label_Name"].gameObject.SetActive(isNPC == false);
        Labels["Label_NameOfficial"].gameObject.SetActive(isNPC == true);
        transform.FindChild("Tex_Official").gameObject.SetActive(isNPC == true);
        transform.FindChild("Window_Official").gameObject.SetActive(isNPC == true);
        transform.FindChild("Window_Official_bg").gameObject.SetActive(isNPC == true);

        bool isEnd = !(m_Info.State == ColosseumDefine.ERivalState.eNoBattle);

        UIButtonMessage _btnBattle = Buttons["Button_Battle"];
        if (isEnd)
        {
            UISlicedSprite _btnImg = _btnBattle.GetComponentInChildren<UISlicedSprite>();
            var _childLabels = _btnBattle.GetComponentsInChildren<UILocalize>();
            for (int i = 0; i < _childLabels.Length; i++)
            {
                if (_childLabels[i].key.CompareTo("TEX_COLISEUM_SB_002") == 0)
                {
                    UISprite _battleSprite = _childLabels[i].GetComponent<UISprite>();
                    _btnBattle.GetComponent<Collider>().enabled = false;
                    _btnImg.spriteName = "Button_Thick_Gray";
                    _childLabels[i].key = "TEX_COLISEUM_SB_003";
                    _battleSprite.spriteName = "Text_battle_No";
                    _childLabels[i].Localize();
                    break;
                }
            }
        }

        SetBonusPoint(rivalInfo.Point);

        UISprite _resultSprite = transform.FindChild("Tex_Result").GetComponent<UISprite>();
        _resultSprite.enabled = isEnd;
        if (isEnd)
        {
            bool sucess =  (m_Info.State == ColosseumDefine.ERivalState.eWin);
            _resultSprite.spriteName = sucess ? "text_WIN" : "text_LOSE";
        }
    }

    /// <summary>
    /// バトルボタンを押した
    /// </summary>
    private void BtnBattle()
    {
        transform.GetComponentInChildren<UIButton>().isEnabled = false;
        if(DidEnter != null){
            DidEnter.Invoke(m_Info, success => {
                if(success == false){
                    transform.GetComponentInChildren<UIButton>().isEnabled = true;
                }
            });
        }
    }

    void SetBonusAlphaAnim( GameObject obj )
    {
        var anim = obj.AddComponent<TweenAlpha>();
        anim.from = 1.0f;
        anim.to = 0.0f;
        anim.style = UITweener.Style.PingPong;
        anim.delay = BONUS_ALPHA_ANIM_DELAY;
        anim.duration = BONUS_ALPHA_ANIM_DURATION;
        anim.enabled = true;

        anim.Reset();
        anim.Play(true);
    }

    /// <summary>
    /// ボーナスポイントを設定
    /// </summary>
    private void SetBonusPoint( int point )
    {
        int rank = BONUS_RANK.Length - 1;
        for ( int i = 0; i < BONUS_RANK.Length; ++i ) {
            if ( point >= BONUS_RANK[i] ) {
                rank = i;
                break;
            }
        }

        Sprites["Icon_Bonus"].spriteName = Localization.Localize( "TEX_COLISEUM_" + (rank+15).ToString("000") );

        for ( int i = 0; i < BONUS_RANK.Length; ++i ) {
            if ( i != rank ) {
                Labels[ "Label_Bonus_" + (i+1).ToString() ].enabled = false;
            } else {
                Labels[ "Label_Bonus_" + (i+1).ToString() ].text = "+" + BONUS_RANK[i];
            }
        }
    }
}
