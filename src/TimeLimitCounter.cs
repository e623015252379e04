/// <summary>
/// 終了時刻 (unix秒) までの残り時間。サーバー時刻で毎回計算する。
/// </summary>
public class TimeLimitCounter
{
	public ulong EndTime { get; set; }

	public void UpdateJST( ulong endTime )
	{
		EndTime = endTime;
	}

	private ulong RestTime
	{
		get {
			ulong now = ZALDENEXNetManager.SharedInstance.ServerTime;
			// Clamps to 0 once server time passes EndTime, because subtracting ulong values the
			// other way would wrap to a huge number.
			return ( EndTime > now ) ? EndTime - now : 0;
		}
	}

	public bool isValid { get { return RestTime > 0; } }
	public int RestHour { get { return (int)( RestTime / 3600 ); } }
	/// <summary>
	/// Example: 3725 seconds left gives RestHour 1, RestMin 62 % 60 = 2 and RestSec 5.
	/// </summary>
	public int RestMin { get { return (int)( RestTime / 60 % 60 ); } }
	public int RestSec { get { return (int)( RestTime % 60 ); } }
}
