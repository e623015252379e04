/*
 * Holds the enemy-count HUD; Init turns its per-frame label refresh off until SetUpdate(true) is
 * called again.
 */
using UnityEngine;

/// <summary>
/// 残り敵数のHUDの管理。
/// </summary>
public class UIEnemyCountMng : MonoBehaviour
{
	[SerializeField] private UIEnemyCount m_EnemyCount = null;

	public UIEnemyCount EnemyCount { get { return m_EnemyCount; } }

	public void Init()
	{
		m_EnemyCount.SetUpdate( false );
	}
}
