/// <summary>
/// ハントのギミックモデル名。ステージ名 (HuntDefine.EStage) の後ろに付ける。
/// </summary>
public class HuntAssetDefine
{
	public static readonly string[] METRO_OBJ_NAME = { "_Barrel", "_BarrelExp" };		// 樽, 樽の爆発
	public static readonly string[] METROEX_OBJ_NAME = { "_Grenade" };					// グレネード
	public static readonly string[] PRISON_OBJ_NAME = { "_DogNormal", "_DogSpecial", "_DogHouse" };	// 犬, 特殊犬, 犬小屋
}
