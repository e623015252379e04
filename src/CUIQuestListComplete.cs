/*
 * Shows the campaign-complete badge: Init caches the sprite and sparkle particles, shows the
 * sprite only when told the campaign is complete and stops the sparkles, and Play shows the sprite
 * and starts the sparkles.
 */
using UnityEngine;

public class CUIQuestListComplete : MonoBehaviour
{
	private UISprite				m_UISprite;
	private ParticleSystem			m_ParticleSystem;


	public void Init( bool complete )
	{
		m_UISprite = transform.FindChild( "Comprate" ).gameObject.GetComponent<UISprite>();
		m_ParticleSystem = transform.FindChild( "Eff_Kira" ).gameObject.GetComponent<ParticleSystem>();

		if( complete )
			m_UISprite.enabled = true;
		else
			m_UISprite.enabled = false;

		m_ParticleSystem.Stop ();
	}

	public void Play()
	{
		m_UISprite.enabled = true;
		m_ParticleSystem.Play ();
	}
}
