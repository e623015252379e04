/*
 * Applies the stadium effect tied to a collected card. A short effect window always opens. Then,
 * by effect id, the timer is extended with an extra-innings window, the bullets are refilled, or
 * every enemy in the scene takes fixed damage. Both windows are stored as Time.time deadlines that
 * the query methods compare against.
 */
using UnityEngine;

/// <summary>
/// スタジアム。くじに当たったカードを取ると延長戦・マシンガン・花火の効果が出る。
/// </summary>
public class UIGimmickBallPark
{
	private const float EFFECT_TIME = 2.0f;			// 効果演出の時間
	private const int FIREWORKS_DAMAGE = 500;

	private UIMng m_UIMng;
	private float m_EffectEnd = 0f;
	private float m_ExtraInningsEnd = 0f;

	public UIGimmickBallPark( UIMng uimng )
	{
		m_UIMng = uimng;
	}

	public bool IsPlayEffect()
	{
		return Time.time < m_EffectEnd;
	}

	/// <summary>延長戦中</summary>
	public bool IsPlayExtraInnings()
	{
		return Time.time < m_ExtraInningsEnd;
	}

	public void Play( HuntCardInfo info )
	{
		// Cards with a negative lot index, and lot indexes with no effect row, do nothing and are
		// not recorded.
		if( info.ExtendLotIndex < 0 ) return;
		ZALDENEX.Net.Tm_hunt_extension_effect_list effect = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntExtensionEffectList( GameMng.Inst.HuntInfo.GetHuntStageInfo().HuntID, info.ExtendLotIndex );
		if( effect == null ) return;
		GameMng.Inst.QuestMng.HuntQuestMng.Add_LotIndex( info.Index );
		m_EffectEnd = Time.time + EFFECT_TIME;
		switch( (HuntStageDefine.EBallParkEffect)effect.effect_id ) {
		case HuntStageDefine.EBallParkEffect.eExtend:
			m_UIMng.Timer.Add( effect.value0 );
			m_ExtraInningsEnd = Time.time + effect.value0;
			break;
		case HuntStageDefine.EBallParkEffect.eMachineGun:
			SceneHunt.SharedInstance.BulletMng.ChargeBulletMax();
			break;
		case HuntStageDefine.EBallParkEffect.eFireWorks:
			foreach( HEnemyBase enemy in Object.FindObjectsOfType<HEnemyBase>() ) {
				enemy.ExpCalc( FIREWORKS_DAMAGE, enemy.GetPos(), HuntDefine.EResType.eGimmick );
			}
			break;
		}
	}
}
