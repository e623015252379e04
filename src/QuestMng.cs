/// <summary>
/// クエスト関連の管理
/// </summary>
public class QuestMng
{
	/// <summary>
	/// Every construction makes the new instance the one Inst points to.
	/// </summary>
	public static QuestMng Inst { get; private set; }

	public QuestInfoMng QuestInfoMng { get; private set; }
	public HuntQuestMng HuntQuestMng { get; private set; }
	public EventDataMng EventDataMng { get; private set; }
	public QuestBuildingInfoMng QuestBuildingInfoMng { get; private set; }

	public QuestMng()
	{
		Inst = this;
	}

	public void Init()
	{
		// Init creates fresh managers. The properties are null until it runs, and a second call
		// replaces all four.
		QuestInfoMng = new QuestInfoMng();
		HuntQuestMng = new HuntQuestMng();
		EventDataMng = new EventDataMng();
		QuestBuildingInfoMng = new QuestBuildingInfoMng();
	}
}
