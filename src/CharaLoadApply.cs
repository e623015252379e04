/*
 * Loads the full character texture onto this object once through CharaAssets.LoadAsset, passing
 * INVERT and the DidApply action to the loader. Update waits until APLLY_LOCK is off and the app
 * start has finished. The texture is the player's own avatar when MY_CHARA is set, and avatar
 * CHARA_NO otherwise. Nothing resets the state, so it applies only once.
 */
using UnityEngine;

public class CharaLoadApply : MonoBehaviour {
	public bool	    INVERT              = false;
    public int      CHARA_NO            = 3;
	public bool	    MY_CHARA            = true;
    public bool     APLLY_LOCK          = false;
    public System.Action
                    DidApply            = null;
    
    private enum EState {
        eApplying = 0,
        eApplied,
    }
    private EState  m_State;
    void Start()
    {
        m_State = EState.eApplying;
    }
    
    public UITexture    GetTex()
    {
        return gameObject.GetComponent<UITexture>();
    }

    void Update()
    {
        if( APLLY_LOCK )
            return;
        if( m_State != EState.eApplying )
            return;

        if( ! ZALDENEXApp.SharedInstance.IsStartEnd )
            return;

        AvatarInfo avatarInfo = null;
        if( MY_CHARA ) {
            avatarInfo = AvatarInfo.GetInfoByID(AppMng.Inst.GameMng.PlayerInfo.PlayerIcon);
        }else {
            avatarInfo = AvatarInfo.GetInfoByNo(CHARA_NO);
        }
        
        string AtlasName = avatarInfo.CharTexName;
        ZALDENEXApp.SharedInstance.CharaAssets.LoadAsset(gameObject, AtlasName, INVERT, DidApply);
        
        m_State = EState.eApplied;
    }
    
}
