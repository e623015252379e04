/*
 * Shows the enemy emitter's remaining count on the label every frame, but only after
 * SetUpdate(true) and once the emitter reports its initialisation done; otherwise the label keeps
 * its last text.
 */
using UnityEngine;

/// <summary>
/// 残り敵数。更新中だけ敵エミッタの残り数をラベルに出す。
/// </summary>
public class UIEnemyCount : MonoBehaviour
{
	[SerializeField] private UILabel m_Label = null;
	private bool m_Update = false;

	public void SetUpdate( bool isUpdate )
	{
		m_Update = isUpdate;
	}

	private void Update()
	{
		if( !m_Update || m_Label == null || SceneHunt.SharedInstance == null ) return;
		HEnemyEmitter emitter = SceneHunt.SharedInstance.EnemyEmitter;
		if( emitter != null && emitter.IsInitEnd ) m_Label.text = emitter.RestCount.ToString();
	}
}
