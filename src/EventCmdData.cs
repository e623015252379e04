/// <summary>
/// イベント用コマンドデータ
/// </summary>
public class EventCmdData 
{
	/// <summary>
	/// Every constructor that takes a task ID stores it; the others pass 0, and the parameterless
	/// one leaves it 0.
	/// </summary>
	private int								m_TaskID;	// eexit 用
	/// <summary>
	/// Each constructor sets a single command kind, which decides the fields it fills; all other
	/// fields keep their defaults: 0, the enum's zero value, an empty string or eMax.
	/// </summary>
	private EventStageDefine.ECmd			m_Cmd;
	private int								m_Chara;	// storydefine::echara
	/// <summary>
	/// eMax stays in place for commands that take no position and for system messages.
	/// </summary>
	private EventStageDefine.EPos			m_Pos		= EventStageDefine.EPos.eMax;
	private EventDataDefine.ECharDispMode	m_CharDisp;
	private EventDataDefine.ECharEffectType	m_CharEff;
	private EventDataDefine.EBgType			m_BGType;
	private EventDataDefine.ETalkEfffect	m_Effect;
	private EventDataDefine.EWndDispType	m_WndDisp;
	private EventDataDefine.EWndType		m_WndType;			//< 0:talk 1:system しかない
	private string							m_Name		= string.Empty;
	private string							m_Mes		= string.Empty;
	private float							m_Time;
	/// <summary>
	/// Commands other than eAction keep this 1 as their ActType.
	/// </summary>
	private int								m_ActType	= 1;			// 0で強制ストップ
	private int								m_ActTime;		
	private string							m_DlgMes	= string.Empty;
	private int								m_TaskYes;		//< はいを選んだら ０はEXITに飛ぶ
	private int								m_TaskNo;

	/// <summary>
	/// Initializes a new instance of the <see cref="EventCmdData"/> class.
	/// </summary>
	public EventCmdData()
	{
		// Only the command is set; all other fields keep their defaults.
		m_Cmd	= EventStageDefine.ECmd.eMesWndDis;
	}

	/// <summary>
	/// 個人の行動
	/// </summary>
	public EventCmdData( int chara, EventStageDefine.EPos pos )
		:this( 0, chara, pos, EventDataDefine.ECharDispMode.eInvalid, EventDataDefine.ECharEffectType.eInvalid ) {}

	/// <summary>
	/// Chains to the character-appear constructor with task ID 0.
	/// </summary>
	public EventCmdData( int chara, EventStageDefine.EPos pos, EventDataDefine.ECharDispMode disp, EventDataDefine.ECharEffectType effect )
		:this( 0, chara, pos, disp, effect) {}

	/// <summary>
	/// メッセージウインドウ
	/// </summary>
	public EventCmdData( string name, string mes )
		:this( 0, EventDataDefine.EWndDispType.eInvalid, EventDataDefine.EWndType.eInvalid, EventStageDefine.EPos.eMax, name, mes ) {}

	/// <summary>
	/// A single message becomes a normal talk window with no name and position eMax.
	/// </summary>
	public EventCmdData( string mes )
		:this( 0, EventDataDefine.EWndDispType.eNormal, EventDataDefine.EWndType.eTalk, EventStageDefine.EPos.eMax, string.Empty, mes ) {}

	public EventCmdData( EventDataDefine.EWndDispType disp, EventDataDefine.EWndType type, EventStageDefine.EPos pos, string name, string mes)
		:this( 0, disp, type, pos, name, mes) {}

	public EventCmdData( int taskID, int chara, EventStageDefine.EPos pos, EventDataDefine.ECharDispMode disp, EventDataDefine.ECharEffectType effect )
	{
		m_TaskID	= taskID;
		m_Cmd		= EventStageDefine.ECmd.eCharaApp;
		m_Chara		= chara;
		m_Pos		= pos;
		m_CharDisp	= disp;
		m_CharEff	= effect;
	}
	
	/// <summary>
	/// Disappear stores only the position and effect, so Chara reads 0.
	/// </summary>
	public EventCmdData( int taskID, EventStageDefine.EPos pos, EventDataDefine.ECharEffectType effect )
	{
		m_TaskID	= taskID;
		m_Cmd		= EventStageDefine.ECmd.eCharaDis;
		m_Pos		= pos;
		m_CharEff	= effect;
	}

	public EventCmdData( int taskID, EventDataDefine.EBgType bgType )
	{
		m_TaskID	= taskID;
		m_Cmd		= EventStageDefine.ECmd.eBGSet;
		m_BGType	= bgType;
	}

	public EventCmdData( int taskID, EventDataDefine.ETalkEfffect effect )
	{
		m_TaskID	= taskID;
		m_Cmd		= EventStageDefine.ECmd.eEffect;
		m_Effect	= effect;
	}

	/// <summary>
	/// For system windows the position and name are dropped, so Pos stays eMax and Name stays empty
	/// even when a name is passed.
	/// </summary>
	public EventCmdData( int taskID, EventDataDefine.EWndDispType disp, EventDataDefine.EWndType type, EventStageDefine.EPos pos, string name, string mes)
	{
		m_TaskID	= taskID;
		m_Cmd		= EventStageDefine.ECmd.eMes;
		m_WndDisp	= disp;
		m_WndType	= type;

		// システム
		if( m_WndType == EventDataDefine.EWndType.eSystem )
		{
			m_Mes	= mes;
		}
		else
		{
			m_Pos	= pos;
			m_Name	= name;
			m_Mes	= mes;
		}
	}

	/// <summary>
	/// The time is in seconds; EventCmdCreator converts milliseconds before calling this.
	/// </summary>
	public EventCmdData( int taskID, float time )
	{
		m_TaskID	= taskID;
		m_Cmd		= EventStageDefine.ECmd.eWait;
		m_Time		= time;
	}

	public EventCmdData( int taskID, int type, int time, string mes )
	{
		m_TaskID	= taskID;
		m_Cmd		= EventStageDefine.ECmd.eAction;
		m_ActType	= type;
		m_ActTime	= time;
		// The action text shares m_Mes with message windows, so Mes returns it for both commands.
		m_Mes		= mes;
	}

	public EventCmdData( int taskID, string dlgMes, int taskYes, int taskNo )
	{
		m_TaskID	= taskID;
		m_Cmd		= EventStageDefine.ECmd.eDialog;
		// Dialog text goes to m_DlgMes, not m_Mes, so Mes stays empty for dialog commands.
		m_DlgMes	= dlgMes;
		m_TaskYes	= taskYes;
		m_TaskNo	= taskNo;
	}

	public EventCmdData( int taskID )
	{
		m_TaskID	= taskID;
		m_Cmd		= EventStageDefine.ECmd.eExit;
	}





	#region get
	public int								TaskID		{ get { return m_TaskID; } }
	public EventStageDefine.ECmd			Cmd			{ get { return m_Cmd; } }
	public int								Chara		{ get { return m_Chara; } }
	public EventStageDefine.EPos			Pos			{ get { return m_Pos; } }
	public EventDataDefine.ECharDispMode	CharDisp	{ get { return m_CharDisp; } }
	public EventDataDefine.ECharEffectType	CharEffect	{ get { return m_CharEff; } }
	public EventDataDefine.EBgType			BGType		{ get { return m_BGType; } }
	public EventDataDefine.ETalkEfffect		Effect		{ get { return m_Effect; } }
	public EventDataDefine.EWndDispType		WndDisp		{ get { return m_WndDisp; } }
	public EventDataDefine.EWndType			WndType		{ get { return m_WndType; } }
	public string							Name		{ get { return m_Name; } }
	public string							Mes			{ get { return m_Mes; } }
	public float							WaitTime	{ get { return m_Time; } }
	public int								ActType		{ get { return m_ActType; } }
	public int								ActTime		{ get { return m_ActTime; } }
	public string							DlgMes		{ get { return m_DlgMes; } }
	public int								TaskYes		{ get { return m_TaskYes; } }
	public int								TaskNo		{ get { return m_TaskNo; } }
	#endregion get

	/// <summary>
	/// ダンプ みため
	/// </summary>
	public void Dump( ref string str ) 
	{
		// Only these six fields are appended, so the dialog, action, effect and background data
		// never appear in the dump.
		str	+= "Cmd   : " + Cmd + "\n";
		str	+= "Chara : " + Chara + "\n";
		str	+= "Pos   : " + Pos + "\n";
		str	+= "Name  : " + Name + "\n";
		str	+= "Mes   : " + Mes + "\n";
		str	+= "Time  : " + WaitTime + "\n";
	}

	public void Dump( ) 
	{
		string str	= string.Empty;
		Dump( ref str );
	}

}
