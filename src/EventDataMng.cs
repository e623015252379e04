/*
 * Loads the command rows of one event by its ID from the event data file. The file is reread only
 * when the key is missing. The rows of the last load are kept in Items.
 */
using ZALDENEX;

/// <summary>
/// イベント(会話演出)データの管理。イベントパックの中身は DataContainer にイベントIDごとに入り、
/// Load でそのイベントの行を Items に読む。
/// </summary>
public class EventDataMng
{
	public MeldavelMC.Unity.DataFileContainer DataContainer { get; private set; }
	/// <summary>読み込んだイベントの行</summary>
	public EventDataMP_list[] Items { get; private set; }

	public EventDataMng()
	{
		DataContainer = new MeldavelMC.Unity.DataFileContainer( ClientDefine.EventDirectoryPath + "event.dat" );
		Items = new EventDataMP_list[0];
	}

	/// <summary>イベントIDの行を読む(無ければ false)</summary>
	public bool Load( int eventId )
	{
		string key = eventId.ToString();
		if( !DataContainer.Exists( key ) )
		{
			DataContainer.ReadFrom();
		}
		byte[] data = DataContainer.Exists( key ) ? DataContainer.Get( key ) : null;
		EventDataMP_list[] items = data != null ? MsgPackHelper.ParseArrayList<EventDataMP_list>( MsgPackHelper.Unpack( data ) ) : null;
		// On failure Items becomes empty instead of keeping the previous event's rows.
		Items = items != null ? items : new EventDataMP_list[0];
		return items != null;
	}
}
