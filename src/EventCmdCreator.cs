/*
 * Turns the quest manager's event data items into an EventStageData holding one EventCmdData
 * command per usable item. CreateEvStageData walks the items in order and, by task type, calls one
 * private builder that copies the item's fields into the matching EventCmdData constructor. Items
 * of type eInvalid, eCaption or any unlisted type produce no command, and when no command is
 * produced the result is null.
 */
using System.Collections;
using ZALDENEX.Net;
/// <summary>
/// EventStage用コマンドを作る
/// </summary>
public class EventCmdCreator {
	public EventCmdCreator()
	{
	}

	#region public
	/// <summary>
	/// EventData_API_Valueからイベントデータを作る
	/// </summary>
	/// <returns></returns>
	public EventStageData CreateEvStageData()
	{
		// The commands are collected in item order in an untyped list, so each one is cast back
		// when the array is built.
		EventDataMP_list	item	= null;
		ArrayList			list	= new ArrayList();
		EventStageData		stage	= null;
		// 作成ループ
		for( int i = 0; i < GameMng.Inst.QuestMng.EventDataMng.Items.Length; i++ )
		{
			item	= GameMng.Inst.QuestMng.EventDataMng.Items[ i ];
			switch( item.Task_Type )
			{
			// eInvalid uses continue and unlisted types hit default's break; either way the item
			// is skipped, since nothing follows the switch in the loop body.
			case EventDataDefine.ETaskType.eInvalid:
				continue;

			// キャラ入退場セット
			case EventDataDefine.ETaskType.eCharIn:
				list.Add( GetEventCmd_CharIn( item ) );
				break;
			case EventDataDefine.ETaskType.eCharOut:
				list.Add( GetEventCmd_CharOut( item ) );
				break;

			case EventDataDefine.ETaskType.eBackground:
				list.Add( GetEventCmd_Backgroud( item ) );
				break;
			case EventDataDefine.ETaskType.eEffect:
				list.Add( GetEventCmd_CharEffect( item ) );
				break;
			case EventDataDefine.ETaskType.eTalk:
				list.Add( GetEventCmd_Talk( item ) );
				break;
			case EventDataDefine.ETaskType.eWait:
				list.Add( GetEventCmd_Wait( item ) );
				break;
			case EventDataDefine.ETaskType.eAction:
				list.Add( GetEventCmd_Action( item ) );
				break;
			case EventDataDefine.ETaskType.eComfirm:
				list.Add( GetEventCmd_Dialog( item ) );
				break;
			case EventDataDefine.ETaskType.eExit:
				list.Add( GetEventCmd_Exit( item ) );
				break;
			default:
				break;
			}
		}

		// データになる
		if( list.Count > 0 )
		{
			EventCmdData[] dat = new EventCmdData[ list.Count ];
			for( int i = 0; i < dat.Length; i++ )
			{
				dat[ i ]	= list[ i ] as EventCmdData;
			}

			stage	= new EventStageData( dat );
		}

		return stage;
	}
	#endregion public

	#region private
	/// <summary>
	/// キャラin
	/// </summary>
	/// <returns>The C ommand_ cha rin.</returns>
	private EventCmdData GetEventCmd_CharIn( EventDataMP_list item )
	{
		// The position starts as eLeft, so an eInvalid or unlisted Char_Pos also ends up on the
		// left.
		EventStageDefine.EPos	pos	= EventStageDefine.EPos.eLeft;
		switch( item.Char_Pos )
		{
		case EventDataDefine.ECharPos.eRight:	pos	= EventStageDefine.EPos.eRight;	break;
		case EventDataDefine.ECharPos.eLeft: 	pos	= EventStageDefine.EPos.eLeft;	break;
		case EventDataDefine.ECharPos.eCenter:	pos	= EventStageDefine.EPos.eCenter;	break;
		}
		
		// These five arguments select the constructor that sets the command to eCharaApp.
		return new EventCmdData( item.Task_ID, item.Char_Name, pos, item.Char_ViewType, item.Char_Effect );
	}

	/// <summary>
	/// キャラout
	/// </summary>
	/// <returns>The C ommand_ cha out.</returns>
	private EventCmdData GetEventCmd_CharOut( EventDataMP_list item )
	{
		EventStageDefine.EPos	pos	= EventStageDefine.EPos.eLeft;
		switch( item.CharOut_Pos )
		{
		case EventDataDefine.ECharPos.eRight:	pos	= EventStageDefine.EPos.eRight;	break;
		case EventDataDefine.ECharPos.eLeft: 	pos	= EventStageDefine.EPos.eLeft;	break;
		case EventDataDefine.ECharPos.eCenter:	pos	= EventStageDefine.EPos.eCenter;	break;
		}

		// The three-argument form sets the command to eCharaDis and stores no character.
		return new EventCmdData( item.Task_ID, pos, item.CharOut_Effect );
	}

	private EventCmdData GetEventCmd_Backgroud( EventDataMP_list item )
	{
		return new EventCmdData( item.Task_ID, item.BG_Type );
	}

	private EventCmdData GetEventCmd_CharEffect( EventDataMP_list item )
	{
		return new EventCmdData( item.Task_ID, item.Effect_Type );
	}

	private EventCmdData GetEventCmd_Talk( EventDataMP_list item )
	{
		EventStageDefine.EPos	pos		= EventStageDefine.EPos.eLeft;
		// Unlike entry and exit, eInvalid maps to eMax here; any other unlisted value keeps eLeft.
		switch( item.Wnd_Hilight )
		{
		case EventDataDefine.ECharPos.eRight:	pos	= EventStageDefine.EPos.eRight;	break;
		case EventDataDefine.ECharPos.eLeft: 	pos	= EventStageDefine.EPos.eLeft;	break;	// なしはない
		case EventDataDefine.ECharPos.eCenter:	pos	= EventStageDefine.EPos.eCenter;	break;	// システムのやつ
		case EventDataDefine.ECharPos.eInvalid:	pos = EventStageDefine.EPos.eMax;		break;
		}

		return new EventCmdData( item.Task_ID, item.Wnd_DispType,  item.Wnd_Type, pos, item.Wnd_CharName, item.Wnd_Text );
	}

	private EventCmdData GetEventCmd_Wait( EventDataMP_list item ) 
	{
		// Wait_Time is read as milliseconds, so 1500 becomes 1.5f.
		return new EventCmdData( item.Task_ID, (float)item.Wait_Time / 1000.0f );	// 秒に直す
	}

	private EventCmdData GetEventCmd_Action( EventDataMP_list item ) 
	{
		// Act_Time is passed unchanged, unlike the wait time, which is divided by 1000.
		return new EventCmdData( item.Task_ID, item.Act_Type, item.Act_Time, item.Wnd_Text );
	}

	private EventCmdData GetEventCmd_Dialog( EventDataMP_list item ) 
	{
		// The yes and no values are stored as the task IDs that the dialog branches to.
		return new EventCmdData( item.Task_ID, item.Wnd_Text, item.Dlg_TaskY, item.Dlg_TaskN );
	}

	private EventCmdData GetEventCmd_Exit( EventDataMP_list item ) 
	{
		// Only the task ID is stored, with the command set to eExit.
		return new EventCmdData( item.Task_ID );
	}

	#endregion private

}
