/*
 * Copies the public alpha onto a sprite every frame. The sprite starts out hidden and inactive,
 * and Update only ever activates it, which happens when alpha is exactly 1.
 */
using UnityEngine;

public class MarkScaingText : MonoBehaviour {

	bool m_bInit = false;

	[SerializeField] UISprite m_Sprite;
	public float alpha;

	GameObject m_spriteObject;

	void Start()
	{
		if(!m_bInit){
			m_bInit = true;
		}else{
			return;
		}
		m_Sprite.alpha = 0;
		m_spriteObject = m_Sprite.gameObject;
		m_spriteObject.SetActive(false);

	}
	void Update () {
		m_Sprite.alpha = alpha;
		if(alpha == 1.0f){
			m_spriteObject.SetActive(true);
		}

	}
}
