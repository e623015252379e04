using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// ゲーム管理. Holds the player's data and the game managers for the whole run (AppMng creates
/// it), and the scene object of the level now loaded.
/// </summary>
public class GameMng
{
	public static GameMng Inst { get; private set; }

	// 現在のシーン(SceneBase.Awakeで登録)
	public SceneBase		Scene			{ get; set; }

	public PlayerInfo		PlayerInfo		{ get; private set; }
	public TutorialMng		TutorialMng		{ get; private set; }
	public HuntInfo			HuntInfo		{ get; private set; }
	public QuestMng			QuestMng		{ get; private set; }
	public FriendMng		FriendMng		{ get; private set; }
	public MessageMng		MessageMng		{ get; private set; }
	public ZombieMergeInfo	ZombieMergeInfo	{ get; private set; }
	public ColosseumMng		ColosseumMng	{ get; private set; }
	public MissionInfo		MissionInfo		{ get; private set; }
	public TradeMng			TradeMng		{ get; private set; }
	public RecentMng		RecentMng		{ get; private set; }
	public AccessMng		AccessMng		{ get; private set; }
	public OtherPlayerMng	OtherPlayerMng	{ get; private set; }
	public MedalMng			MedalMng		{ get; private set; }
	public BattleMng		BattleMng		{ get; private set; }
	public AchievementMng	AchievementMng	{ get; private set; }
	public VirtualServerInfo VirtaulServerInfo { get; private set; }

	// コロシアムからのカードバトルか
	public bool isColosseumBattle { get; set; }
	// 直前のカードバトルに勝ったか
	public bool CurrentCardBattleWin { get; set; }

	public GameMng()
	{
		Inst = this;

		PlayerInfo = new PlayerInfo();
		PlayerInfo.Init();
		TutorialMng = new TutorialMng();
		TutorialMng.Init();
		HuntInfo = new HuntInfo();
		HuntInfo.Init();
		QuestMng = new QuestMng();
		QuestMng.Init();
		FriendMng = new FriendMng();
		FriendMng.Init();
		MessageMng = new MessageMng();
		MessageMng.Init();
		ZombieMergeInfo = new ZombieMergeInfo();
		ZombieMergeInfo.Init();
		ColosseumMng = new ColosseumMng();
		MissionInfo = new MissionInfo();
		TradeMng = new TradeMng();
		RecentMng = new RecentMng();
		AccessMng = new AccessMng();
		OtherPlayerMng = new OtherPlayerMng();
		MedalMng = new MedalMng();
		BattleMng = new BattleMng();
		AchievementMng = new AchievementMng();
		VirtaulServerInfo = new VirtualServerInfo();
	}

	// 現在のシーンを型指定で取得(違う型ならnull)
	public T ThisScene<T>() where T : SceneBase
	{
		return Scene as T;
	}

	// ポーズ. Stops everything driven by Time.deltaTime; AppMng.DeltaTime keeps running.
	public void SetPause( bool isPause )
	{
		Time.timeScale = isPause ? 0.0f : 1.0f;
	}

	// 制限レベル取得. A restriction without a row in the table applies from level 0.
	public int GetRestriction( LevelDefine id )
	{
		Tm_player_restriction_list row = ZALDENEXApp.SharedInstance.ParamManager.GetTmPlayerRestruction( id );
		return ( row != null ) ? row.restriction_level : 0;
	}
}
