/// <summary>
/// ハント選択画面の状態。ログインボーナスを見た後はオリバーが出る。
/// </summary>
public class SceneHuntSelectModel
{
	/// <summary>
	/// Static and set only by EnableOliver, so it stays true afterwards.
	/// </summary>
	public static bool IsEnableOliver { get; private set; }

	public static void EnableOliver()
	{
		IsEnableOliver = true;
	}
}
