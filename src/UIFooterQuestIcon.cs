/*
 * Sets the footer's icon_mission sprite once at Start. A running campaign hunt quest shows the
 * TEX_HOME_001 sprite. Otherwise a running normal hunt quest shows TEX_HOME_000. If neither runs,
 * the sprite stays hidden. Either way it is then resized to pixel-perfect.
 */
using UnityEngine;

public class UIFooterQuestIcon : MCView {
    void Start() {
        Init();
    }
    void Update() {
    }
    void Init()
    {
        InitInternalSprite();
        
        Sprites["icon_mission"].enabled = false;

    		if( GameMng.Inst.PlayerInfo.Campaign.GetExecQuestByType(QuestDefine.EType.eHunt) != null ) {
                Sprites["icon_mission"].enabled = true;
                // キャンペーンクエストの時はキャンペーンマーク
                Sprites["icon_mission"].spriteName = Localization.Localize("TEX_HOME_001");
    		} else if ( QuestInfoMng.Inst.GetExecQuestByType(QuestDefine.EType.eHunt) != null) {
                Sprites["icon_mission"].enabled = true;
                Sprites["icon_mission"].spriteName = Localization.Localize("TEX_HOME_000");
            }

        Sprites["icon_mission"].MakePixelPerfect();
    }
}
