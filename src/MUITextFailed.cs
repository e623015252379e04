/*
 * Instantiates the mission-failed prefab, adds this component to it, and writes the current
 * mission's quest title into its label.
 */
using UnityEngine;

public class MUITextFailed :
    ITextDirection
{
    public static ITextDirection Open(Camera anchorTarget)
    {
        GameObject      obj = GameObject.Instantiate(MCSceneAssets.Load(PrefabRoot.MissionTextDir + "UIMissionFailed")) as GameObject;
        MUITextFailed   com = obj.AddComponent<MUITextFailed>();
        com.Init(anchorTarget);
        
        return com;
    }
    
    protected override void Init(Camera anchorTarget)
    {
        base.Init(anchorTarget);
        
        // The labels must be built before the quest title is written.
        InitInternalLabel(false);
        
        Labels["Label_questname"].text = GameMng.Inst.MissionInfo.QuestTitle;
    }
    
}
