/*
 * Flash overlay for the grenade button. Init disables every alpha tween and hides the object. Each
 * PlayEffect reactivates the object and restarts all tweens.
 */
using UnityEngine;

//======================================================================
// エフェクト
//======================================================================
public class UIMetroExButtonEffect : MonoBehaviour 
{
	[SerializeField] TweenAlpha[]	m_Ta;

	private bool	m_Init;
	
	#region PublicMethod
	public void Init()
	{
		if (m_Init) {
			return;
		}
		
		foreach (TweenAlpha ta in m_Ta) {
			ta.enabled = false;
		}
		
		InVisible();
		
		m_Init = true;
	}

	public void PlayEffect()
	{
		gameObject.SetActive(true);
		
		foreach (TweenAlpha ta in m_Ta) {
			ta.enabled = true;
			// Reset rewinds each tween, so repeated plays start from the beginning.
			ta.Reset();
		}
	}
	
	public void InVisible()
	{
		gameObject.SetActive(false);
	}
	#endregion
	
	#region UnityMonoBehaviour methods
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	#endregion
}
