/// <summary>
/// 敵の行動パラメータ (ハントのシルエットマスタから作る)。時間は秒、速度は単位/秒。
/// </summary>
public class HEnemyBaseParam
{
	/// <summary>
	/// Readonly, so values are fixed once built. AttackDmgRatio is the 0–1 chance that an attack
	/// uses the large damage shake. IdleTimeMin and IdleTimeMax bound the random idle time, and
	/// WalkRange is the radius of wander targets around the spawn point.
	/// </summary>
	public readonly float DrawMg, AttackDmgRatio, IdleTimeMin, IdleTimeMax, WalkRange, WalkDirRatio;
	/// <summary>
	/// WalkSpeedMin and WalkSpeedMax bound each walk's speed. MoveBlendTime is the cross-fade time
	/// for every clip change.
	/// </summary>
	public readonly float WalkSpeedMin, WalkSpeedMax, WalkAnimSpd, MoveRange, MoveSpeed, MoveBlendTime;
	/// <summary>
	/// AtkWaitSec is the wait before attacking, counted during idle and walk. AtkWaitSecBeforeAtk
	/// is the delay from the attack clip to the hit. AtkWaitSecAfterAtk is added to the wait after
	/// returning home.
	/// </summary>
	public readonly float AtkSearchSpan, AtkDirRatio, AtkWaitSec, AtkWaitSecBeforeAtk, AtkWaitSecAfterAtk;
	/// <summary>
	/// AtkMoveSpeed is used both for running in and for running back; AtkAnimSpd is the clip speed
	/// for those runs and for the attack.
	/// </summary>
	public readonly float AtkMoveSpeed, AtkAnimSpd, RunawayRange, RunawayDirRatio, RunawaySpd, RunawayAnimSpd;
	/// <summary>
	/// An EnemyScale above zero sets a uniform scale; zero or less keeps the model's own scale.
	/// </summary>
	public readonly float RunawaySecMin, RunawaySecMax, ShadowScale, EnemyScale;
	public readonly int AttackCountMin, AttackCountMax, Patting;

	/// <summary>
	/// Arguments are positional, and several ints sit among the floats, so callers must follow this
	/// order, not the field order.
	/// </summary>
	public HEnemyBaseParam( float drawMg, int attackCountMin, int attackCountMax, float attackDmgRatio,
		float idleTimeMin, float idleTimeMax, float walkRange, float walkDirRatio, float walkSpeedMin, float walkSpeedMax,
		float walkAnimSpd, float moveRange, float moveSpeed, float moveBlendTime, float atkSearchSpan, float atkDirRatio,
		float atkWaitSec, float atkWaitSecBeforeAtk, float atkWaitSecAfterAtk, float atkMoveSpeed, float atkAnimSpd,
		float runawayRange, float runawayDirRatio, float runawaySpd, float runawayAnimSpd, float runawaySecMin,
		float runawaySecMax, float shadowScale, int patting, float enemyScale )
	{
		DrawMg = drawMg; AttackCountMin = attackCountMin; AttackCountMax = attackCountMax; AttackDmgRatio = attackDmgRatio;
		IdleTimeMin = idleTimeMin; IdleTimeMax = idleTimeMax; WalkRange = walkRange; WalkDirRatio = walkDirRatio;
		WalkSpeedMin = walkSpeedMin; WalkSpeedMax = walkSpeedMax; WalkAnimSpd = walkAnimSpd; MoveRange = moveRange;
		MoveSpeed = moveSpeed; MoveBlendTime = moveBlendTime; AtkSearchSpan = atkSearchSpan; AtkDirRatio = atkDirRatio;
		AtkWaitSec = atkWaitSec; AtkWaitSecBeforeAtk = atkWaitSecBeforeAtk; AtkWaitSecAfterAtk = atkWaitSecAfterAtk;
		AtkMoveSpeed = atkMoveSpeed; AtkAnimSpd = atkAnimSpd; RunawayRange = runawayRange; RunawayDirRatio = runawayDirRatio;
		RunawaySpd = runawaySpd; RunawayAnimSpd = runawayAnimSpd; RunawaySecMin = runawaySecMin; RunawaySecMax = runawaySecMax;
		ShadowScale = shadowScale; Patting = patting; EnemyScale = enemyScale;
	}
}
