/// <summary>
/// キャラが一言しゃべるだけのイベント(名前、メッセージ、メッセージに入れる値、キャラと立ち位置)
/// </summary>
public class EventSimpleInfo
{
	public string Name { get; private set; }
	public string Message { get; private set; }
	public object[] Args { get; private set; }
	/// <summary>メッセージに Args を入れるか</summary>
	public bool IsFormat { get; private set; }
	public int Chara { get; private set; }
	public EventStageDefine.EPos Pos { get; private set; }

	/// <summary>
	/// arg0 is wrapped into a one-element Args array; the two-argument overload below does the same
	/// with two values.
	/// </summary>
	public EventSimpleInfo( string name, string message, string arg0, bool isFormat, int chara, EventStageDefine.EPos pos )
		: this( name, message, new object[] { arg0 }, isFormat, chara, pos ) {}

	public EventSimpleInfo( string name, string message, string arg0, string arg1, bool isFormat, int chara, EventStageDefine.EPos pos )
		: this( name, message, new object[] { arg0, arg1 }, isFormat, chara, pos ) {}

	private EventSimpleInfo( string name, string message, object[] args, bool isFormat, int chara, EventStageDefine.EPos pos )
	{
		Name = name;
		Message = message;
		Args = args;
		IsFormat = isFormat;
		Chara = chara;
		Pos = pos;
	}

	/// <summary>キャラ入場、メッセージ、終了のコマンドにする</summary>
	public EventStageData CreateStageData( bool isFadeIn )
	{
		// Args are used only when IsFormat is set; otherwise Message is localized as a plain key.
		string mes = IsFormat ? Localization.Localize( Message, Args ) : Localization.Localize( Message );
		// isFadeIn only chooses the character's entry effect, eFade or eNormal.
		EventDataDefine.ECharEffectType effect = isFadeIn ? EventDataDefine.ECharEffectType.eFade : EventDataDefine.ECharEffectType.eNormal;
		// Order matters: first the character enters at Pos, then a talk window at the same Pos
		// shows the localized Name and the message, and the last command ends the stage after that
		// one message.
		return new EventStageData( new EventCmdData[] {
			new EventCmdData( Chara, Pos, EventDataDefine.ECharDispMode.eNormal, effect ),
			new EventCmdData( EventDataDefine.EWndDispType.eNormal, EventDataDefine.EWndType.eTalk, Pos, Localization.Localize( Name ), mes ),
			new EventCmdData( 0 ),
		} );
	}
}
