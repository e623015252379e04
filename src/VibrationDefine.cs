/// <summary>
/// 端末の振動の種類と長さ。
/// </summary>
public class VibrationDefine
{
	public enum Vibration
	{
		Short,
		Long,
	}

	/// <summary>振動の長さ(秒)。Vibration の順</summary>
	public static readonly float[] TIME = { 0.2f, 1.0f };
}
