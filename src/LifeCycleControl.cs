/*
 * Saves quest progress, achievement data and quest data to local storage when the app pauses or
 * quits, and only once ZALDENEXApp reports ready.
 */
using UnityEngine;

public class LifeCycleControl : MonoBehaviour
{
    private void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            SaveLocalData();
        }
        else
        {
            // 復帰時
        }
    }

    private void OnApplicationQuit()
    {
        SaveLocalData();
    }

    private void SaveLocalData()
    {
        // Saving is skipped entirely while the app is not ready, so a pause during startup saves
        // nothing.
        if (ZALDENEXApp.IsReady == false)
        {
            return;
        }

        // クエスト進行状態のローカルセーブ
        ZALDENEXApp.SharedInstance.LocalData.Quest.Update();
        ZALDENEXApp.SharedInstance.LocalData.Quest.Dump();

        // 実績情報のローカルセーブ
        ZALDENEXApp.SharedInstance.LocalData.WriteToAchievementData();
        
        // クエスト情報のローカルセーブ
        ZALDENEXApp.SharedInstance.LocalData.WriteToQuestData();
    }
}
