/// <summary>
/// ミッションの扉の奥に出る3D敵の定義。値は敵マスターの silhouette。
/// </summary>
public class M3DEnemyDefine
{
	public enum EEnemyType
	{
		eNone = 0,
		eZonbie_Man2_Run,		// 走ってくる
		eZonbie_Man2_Attack,	// 襲いかかる
		eZonbie_Man2_Appear,	// 現れる
	}
}
