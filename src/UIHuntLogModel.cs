/*
 * Keeps one shared hunt-log list; UpdateFrom replaces its contents in place, and a null array
 * leaves it empty.
 */
using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// ハントログ (誰がどのハントでどのカードを取ったか)。ハント一覧の取得で更新する。
/// </summary>
public class UIHuntLogModel
{
	private static List<RocHuntHuntlog> ms_LogList = new List<RocHuntHuntlog>();

	public static List<RocHuntHuntlog> LogList { get { return ms_LogList; } }

	public static void UpdateFrom( RocHuntHuntlog[] logList )
	{
		ms_LogList.Clear();
		if( logList != null ) ms_LogList.AddRange( logList );
	}
}
