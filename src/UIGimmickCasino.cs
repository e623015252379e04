/*
 * Applies the drum effect attached to a collected card. It records the drum index, then reloads,
 * adds time with the +10 sec popup, or stuns, breaks or critically kills every enemy found, chosen
 * by the drum's effect id.
 */
using UnityEngine;

/// <summary>
/// カジノのドラム。メダル付きのカードを取るとドラムの効果が出る。
/// </summary>
public class UIGimmickCasino
{
	private UIMng m_UIMng;

	public UIGimmickCasino( UIMng uimng )
	{
		m_UIMng = uimng;
	}

	public void Play( HuntCardInfo info )
	{
		if( info.Drum == null ) return;
		GameMng.Inst.QuestMng.HuntQuestMng.Add_CasinoDrum( info.CasinoIndex );
		// Enemies are gathered once before the switch; the reload and bonus cases do not use them.
		HEnemyBase[] enemies = Object.FindObjectsOfType<HEnemyBase>();
		switch( (HuntStageDefine.EDrumEffect)info.Drum.EffectId ) {
		case HuntStageDefine.EDrumEffect.eReload:
			SceneHunt.SharedInstance.BulletMng.ChargeBulletMax();
			break;
		case HuntStageDefine.EDrumEffect.eBonus:
			m_UIMng.Timer.Add( info.Drum.Value0 );
			m_UIMng.Hit.Play( UIHit.EDisp.e10SecUp );
			break;
		case HuntStageDefine.EDrumEffect.eStun:
			foreach( HEnemyBase enemy in enemies ) enemy.Stun( info.Drum.Value0 );
			break;
		case HuntStageDefine.EDrumEffect.eAllBreak:
			foreach( HEnemyBase enemy in enemies ) enemy.SetBreak();
			break;
		case HuntStageDefine.EDrumEffect.eThreeSeven:
			foreach( HEnemyBase enemy in enemies ) enemy.CriticalCalc( HEnemyAnim.EDead.eBlow, HuntDefine.EResType.eGimmick, false, false );
			break;
		}
	}
}
