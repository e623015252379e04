/*
 * Plays a completion effect of two particle systems and three animations found under this object,
 * then calls a one-shot callback once the three animations have stopped. Init must run first: it
 * caches the child components and hides the object. Play reactivates the object, starts everything
 * and arms the poll in Update. Stop hides it again without calling the callback.
 */
using UnityEngine;

public class CUICongratulations : MonoBehaviour
{
	private System.Action m_DidEnd;
	private ParticleSystem	m_ParticleSystem1;
	private ParticleSystem	m_ParticleSystem2;

	private Animation				m_AnimBase;
	private Animation				m_Anim1;
	private Animation				m_Anim2;
	
	private bool 			m_Play = true;
	
	public void Init()
	{
		m_ParticleSystem1 = transform.FindChild ("Congratulations_Kira3").gameObject.GetComponent<ParticleSystem>();
		m_ParticleSystem2 = transform.FindChild ("Congratulations_Kira3b").gameObject.GetComponent<ParticleSystem>();

		m_AnimBase = transform.FindChild( "Mission_Comp" ).gameObject.GetComponent<Animation>();
		m_Anim1 = transform.FindChild ("Mission_Comp/Mission_Comp01").gameObject.GetComponent<Animation>();
		m_Anim2 = transform.FindChild ("Mission_Comp/Mission_Comp02").gameObject.GetComponent<Animation>();

		m_Play = false;
		gameObject.SetActive( false );
	}
	
	public void Play( System.Action didEnd = null )
	{
		m_DidEnd = didEnd;
		gameObject.SetActive( true );
		
		m_ParticleSystem1.Play ();
		m_ParticleSystem2.Play ();
		
		m_AnimBase.Play ();
		m_Anim1.Play ();
		m_Anim2.Play ();

		m_Play = true;
	}
	
	public void Stop()
	{
		gameObject.SetActive( false );
		m_Play = false;
	}
	
	private void Update()
	{
		if( m_Play )
			// ここはめんどいので、親のパーティクル、アニメさえ終了したなら終了とみなす
			if( !m_AnimBase.isPlaying && !m_Anim1.isPlaying && !m_Anim2.isPlaying )
			{
				m_Play = false;
				if (m_DidEnd != null)
                {
                    // The field is cleared before the call, so a callback that calls Play again
                    // with a new callback keeps that new one armed.
                    System.Action DidEnd = m_DidEnd;
                    m_DidEnd = null;
                    DidEnd();
                }
			}
	}
}
