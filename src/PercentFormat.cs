/// <summary>
/// 割合(%)の表示。四捨五入せずに指定桁で切り捨てるので、99.9996% が 100% と出ることはない。
/// </summary>
public class PercentFormat
{
	// 例: FormatToString( 12.34567f, 3, "0.000" ) → "12.345"
	public static string FormatToString( float value, int digits, string format )
	{
		// Floor works on value × 10^digits and cuts there; negative values move away from zero.
		double scale = System.Math.Pow( 10, digits );
		return ( System.Math.Floor( value * scale ) / scale ).ToString( format );
	}

	// 襲名の進み具合(0～1)を "12.345%" の形で出す
	public static void SetReDeathProgress( UILabel label, float ratio )
	{
		// A ratio of 0.999996 gives 99.9996, cut to "99.999%".
		label.text = FormatToString( ratio * 100f, 3, "0.000" ) + "%";
	}
}
