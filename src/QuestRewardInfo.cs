/// <summary>
/// クエスト報酬1件(プレゼント種別・テンプレートID・個数)。引数なしで作ると無効(報酬なし)。
/// </summary>
public class QuestRewardInfo
{
	private int m_Type;
	private int m_TemplateId;

	/// <summary>
	/// With no arguments every field is 0, and type 0 makes isValid false.
	/// </summary>
	public QuestRewardInfo( int type = 0, int templateId = 0, int num = 0 )
	{
		m_Type = type;
		m_TemplateId = templateId;
		Num = num;
	}

	/// <summary>種別 0 は報酬なし</summary>
	public bool isValid	{ get { return m_Type != 0; } }
	/// <summary>
	/// The name is looked up on every read rather than stored.
	/// </summary>
	public string Name	{ get { return PresentName.GetName( m_Type, m_TemplateId ); } }
	public int Num		{ get; private set; }
}
