/*
 * Holds debug flags behind static accessors, which return false or eNone whenever SharedInstance
 * is null.
 */
using UnityEngine;

public class PSP2DebugControl : MonoBehaviour
{
public static PSP2DebugControl SharedInstance;
public bool isHuntSilverTickOnly;
public bool isStadiumBallAlways2BaseHit;
public bool isAircraftCarrierAlwaysTransceivers;
public HuntStageDefine.EDrumEffect ForceSetCasinoEffect;
public bool isAlwaysNetTimeOut;
public bool isChatRestricted;
public bool IsEnablePSP2KeyInput = true;
private bool prevIsEnablePSP2KeyInput = true;

/// <summary>
/// True only while an instance is held in SharedInstance.
/// </summary>
public static bool IsDebugMode
{
	get
	{
		return SharedInstance != null;
	}
}

public static bool IsHuntSilverTickOnly()
{
	if (SharedInstance == null)
	{
		return false;
	}
	return SharedInstance.isHuntSilverTickOnly;
}

public static bool IsStadiumBallAlways2BaseHit()
{
	if (SharedInstance == null)
	{
		return false;
	}
	return SharedInstance.isStadiumBallAlways2BaseHit;
}

public static bool IsAircraftCarrierAlwaysTransceivers()
{
	if (SharedInstance == null)
	{
		return false;
	}
	return SharedInstance.isAircraftCarrierAlwaysTransceivers;
}

public static HuntStageDefine.EDrumEffect GetForceSetCasinoEffect()
{
	if (SharedInstance == null)
	{
		return HuntStageDefine.EDrumEffect.eNone;
	}
	return SharedInstance.ForceSetCasinoEffect;
}

/// <summary>
/// Destroys its own GameObject as soon as it awakes.
/// </summary>
private void Awake()
{
	Object.Destroy(base.gameObject);
}
}
