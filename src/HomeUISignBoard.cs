/// <summary>
/// ホームの看板(イベントバナー)の寸法
/// </summary>
public class HomeUISignBoard
{
	// バナー1枚の大きさ(UI座標). 看板は横に1枚ずつ並べて送る
	public const int BANNER_SIZE_X = 256;
	public const int BANNER_SIZE_Y = 128;
}
