/*
 * Keeps the result of a hunt alive across scene loads so its end request can be resent until the
 * server accepts it or the retry is declined. Create instantiates the control prefab, stores it in
 * the static Inst, and snapshots the arguments plus the active quest's IDs into a HuntData.
 * RetryRequestHuntEnd sends that snapshot; on failure it asks ConnectRetryCheck and, if told to
 * retry, calls itself again. Each finishing branch clears the snapshot, reports to didEnd and
 * calls Dispose, which destroys the object.
 */
using UnityEngine;
using System.Collections;

public class HuntControl : MonoBehaviour {

    private static HuntControl m_Inst = null;

    public static HuntControl Inst
    {
        get { return m_Inst; }
        private set { m_Inst = value; }
    }

    private HuntData m_HuntData = new HuntData();
    /// <summary>
    /// Reads and writes go through Inst, so they throw a NullReferenceException before Create or
    /// after Dispose.
    /// </summary>
    public static HuntData HuntData
    {
        get { return Inst.m_HuntData; }
        set { Inst.m_HuntData = value; }
    }
    /// <summary>
    /// Must run before RetryRequestHuntEnd. Each call points Inst at a newly created instance.
    /// </summary>
    public static void Create(
        bool isValid, int stageIdx
      , System.Collections.ArrayList newCardList, SendHuntInfo sendInfo
      , int[] casinoSlotList
      , int huntTime
      , int[] reliefList)
    {
        GameObject originalObject = MCSceneAssets.Load("Hunt/Control/HuntControl");
        GameObject instance = Instantiate(originalObject) as GameObject;
        Inst = instance.GetComponent<HuntControl>();
        Inst.Init(isValid, stageIdx, newCardList, sendInfo, casinoSlotList, huntTime, reliefList);
    }

    public static void RetryRequestHuntEnd(System.Action<bool> didEnd)
    {
        // With no control there is nothing to send, and didEnd is not called.
        if (Inst == null)
        {
            return;
        }
        if (HuntData.IsValid)
        {
            HuntData data = HuntData;
            ZALDENEXNetManager.SharedInstance.NetAPI.Hunt.RequestHuntEnd(data.StageIdx, data.NewCardList, data.SendInfo, data.CasinoSlotList, HuntData.QuestId, HuntData.CampaignTemplateId, HuntData.CampaignQuestTempleteId, data.HuntTime, data.ReliefList,
                                                                    (success, type) =>
                                                                    {
                                                                        // On success the snapshot is cleared before didEnd
                                                                        // runs, and the object is destroyed afterwards.
                                                                        if (success)
                                                                        {
                                                                            HuntData = null;
                                                                            didEnd(!success);
                                                                            Dispose();
                                                                        }
                                                                        else
                                                                        {
                                                                            // On failure the connection retry check decides.
                                                                            // True resends the same snapshot through a recursive
                                                                            // call with the same didEnd; anything else clears
                                                                            // the snapshot, reports false and destroys the
                                                                            // control.
                                                                            ZALDENEXApp.SharedInstance.ConnectRetryCheck(
                                                                                success2 =>
                                                                                {
                                                                                    if (success2 == true)
                                                                                    {
                                                                                        RetryRequestHuntEnd(didEnd);
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        HuntData = null;
                                                                                        didEnd(false);
                                                                                        Dispose();
                                                                                    }
                                                                                }
                                                                            );
                                                                        }
                                                                    }
                                                                    );
        }
        else
        {
            // An invalid snapshot, such as the one from HuntData's parameterless constructor, is
            // dropped without sending any request.
            HuntData = null;
            didEnd(false);
            Dispose();
        }
    }

    /// <summary>
    /// Does nothing when no instance exists, so a second call after disposal has no effect.
    /// </summary>
    public static void Dispose()
    {
        if (Inst != null)
        {
            Destroy(Inst.gameObject);
            Inst = null;
        }
    }

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Called from Create. Quest IDs come from a running HRQuestCheck: a campaign quest fills the
    /// campaign and campaign quest IDs, and any other quest fills the template ID. With no running
    /// check, all three stay 0.
    /// </summary>
    void Init(bool isValid, int stageIdx, System.Collections.ArrayList newCardList, SendHuntInfo sendInfo, int[] casinoSlotList, int huntTime, int[] reliefList)
    {
        DontDestroyOnLoad(this.gameObject);

        int questTemplateId = 0;
        int campaignID = 0;
        int campaignQuestID = 0;
        HRQuestCheck questCheck = HRQuestCheck.Find();
        if (questCheck != null
            && questCheck.isExec)
        {
            if (questCheck.QuestInfo.IsCampaign)
            {
                CampaignQuestInfo campaignInfo = (CampaignQuestInfo)questCheck.QuestInfo;
                campaignID = campaignInfo.CampaignID;
                campaignQuestID = campaignInfo.ID;
            }
            else
            {
                questTemplateId = questCheck.QuestInfo.ID;
            }
        }
        m_HuntData = new HuntData(isValid, stageIdx, newCardList, sendInfo, questTemplateId, campaignID, campaignQuestID, casinoSlotList, huntTime, reliefList);
    }

}

public class HuntData
{
    /// <summary>
    /// Empty snapshot with IsValid false and empty collections, so RetryRequestHuntEnd takes its
    /// drop branch.
    /// </summary>
    public HuntData()
    {
        this.IsValid = false;
        this.StageIdx = 0;
        this.NewCardList = new System.Collections.ArrayList();
        this.NewCardCount = 0;
        this.SendInfo = null;
        this.QuestId = 0;
        this.CampaignTemplateId = 0;
        this.CampaignQuestTempleteId = 0;
        this.CasinoSlotList = new int[0];
        this.HuntTime = 0;
        this.ReliefList = new int[0];
    }

    /// <summary>
    /// Copies its inputs so later changes by the caller do not reach the snapshot. The card list is
    /// copied with ArrayList.Clone, which is shallow; SendInfo uses its own Clone; the two int
    /// arrays are copied element by element. newCardList, sendInfo, casinoSlotList and reliefList
    /// must not be null, and NewCardCount is the list count at construction.
    /// </summary>
    public HuntData(bool isValid, int stageIdx, System.Collections.ArrayList newCardList, SendHuntInfo sendInfo, int questId, int campaignTemplateId, int campaignQuestTempleteId, int[] casinoSlotList, int huntTime, int[] reliefList)
    {
        this.IsValid = isValid;
        this.StageIdx = stageIdx;
        this.NewCardList = (System.Collections.ArrayList)newCardList.Clone();
        this.SendInfo = sendInfo.Clone();
        this.NewCardCount = newCardList.Count;
        this.QuestId = questId;
        this.CampaignTemplateId = campaignTemplateId;
        this.CampaignQuestTempleteId = campaignQuestTempleteId;
        this.CasinoSlotList = new int[casinoSlotList.Length];
        this.HuntTime = huntTime;
        this.ReliefList = new int[reliefList.Length];
        for (int i = 0; i < casinoSlotList.Length; ++i)
        {
            this.CasinoSlotList[i] = casinoSlotList[i];
        }
        for (int i = 0; i < reliefList.Length; ++i)
        {
            this.ReliefList[i] = reliefList[i];
        }
    }

    /// <summary>
    /// Set only by the constructors; outside code can read these properties but not change them.
    /// </summary>
    public bool IsValid             { get; private set; }
    public int StageIdx             { get; private set; }
    public System.Collections.ArrayList NewCardList
                                    { get; private set; }
    public int NewCardCount         { get; private set; }
    public SendHuntInfo SendInfo    { get; private set; }
    public int QuestId              { get; private set; }
    public int CampaignTemplateId   { get; private set; }
    public int CampaignQuestTempleteId { get; private set; }
    public int[] CasinoSlotList     { get; private set; }
    public int HuntTime             { get; private set; }
    public int[] ReliefList         { get; private set; }
}
