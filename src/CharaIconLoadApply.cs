/*
 * Puts a character or quest icon on the UISprite of this object once, through
 * CharaAssets.LoadIcon. Update polls until the app reports start finished, chooses the icon name,
 * starts the load, can rescale the sprite, and then marks itself applied. Reset rearms it for the
 * next Update, and forcedUpdate runs the same step at once under the same checks.
 */
using UnityEngine;

public class CharaIconLoadApply : MonoBehaviour {
    public int      CHARA_NO;
    public int      CHARA_TEMP_ID       = 0;    // システムで使われるキャラ
	public bool     MY_CHARA            = true;
	public bool     QUEST_ICON          = false;
    public bool     QUEST_HUNT          = false;
    public QuestDefine.EQuestCategory
                    QUEST_CATEGORY;
    public bool     AUTO_SCALING        = false;
    
    private enum EState {
        eApplying = 0,
        eApplied,
    }
    private EState  m_State;
    void Start()
    {
        m_State = EState.eApplying;
    }
    public void Reset()
    {
        m_State = EState.eApplying;
    }

    public void forcedUpdate()
    {
        Update();
    }
    
    void Update()
    {
        if( m_State != EState.eApplying )
            return;

        if( ! ZALDENEXApp.SharedInstance.IsStartEnd )
            return;

        UISprite icon = gameObject.GetComponent<UISprite>();
        // Clears the old atlas before the new icon is requested.
        icon.atlas = null;

        if( ! QUEST_ICON ) {
            AvatarInfo avatarInfo;
            // MY_CHARA uses the player's icon ID. Otherwise a positive CHARA_TEMP_ID is used
            // first, and CHARA_NO only when it is 0 or less.
            if( MY_CHARA ) {
                avatarInfo = AvatarInfo.GetInfoByID(AppMng.Inst.GameMng.PlayerInfo.PlayerIcon);
            } else {
                if( CHARA_TEMP_ID > 0 )
                    avatarInfo = AvatarInfo.GetInfoByID(CHARA_TEMP_ID);
                else
                    avatarInfo = AvatarInfo.GetInfoByNo(CHARA_NO);
            }
            string AtlasName = avatarInfo.ThumbTexName;
            ZALDENEXApp.SharedInstance.CharaAssets.LoadIcon(icon,AtlasName);
        }
        else {
            // Quest icons ignore every character setting and take their name from the hunt flag
            // and category.
            string AtlasName = LocalizeName.QuestIcon(QUEST_HUNT, QUEST_CATEGORY);
            ZALDENEXApp.SharedInstance.CharaAssets.LoadIcon(icon,AtlasName);
        }

        if(AUTO_SCALING)
            ToDefaultWidth(icon);
        
        m_State = EState.eApplied;
    }
    
    /// <summary>
    /// Keeps the width the sprite had before and scales height by the same factor. For example, if
    /// the current x is 100 and pixel-perfect x is 50, ratio is 1, so x becomes 100 and y becomes
    /// twice its pixel-perfect value; z is forced to 1.
    /// </summary>
    private void ToDefaultWidth(UISprite icon)
    {
        // ローカライズなどで読み込んだアイコンのサイズが異なるときに実行することで
        // デフォルトサイズにあわせる。

        // 一時バックアップ
        Vector3 currentScale = icon.transform.localScale;
        
        // デフォルトサイズに戻して幅を記憶
        icon.MakePixelPerfect();
        float defaultWidth = icon.transform.localScale.x;

        // 倍率を計算して拡大
        float ratio = currentScale.x / defaultWidth - 1.0f;
        icon.transform.localScale = new Vector3(
                icon.transform.localScale.x * (1.0f+ratio),
                icon.transform.localScale.y * (1.0f+ratio),
                1.0f);
    }
}
