/*
 * Scrolls a compass strip horizontally so its offset follows the camera's yaw, wrapping it by one
 * strip length at the edges. SetDisp shows or hides the strip's sprite and needs Init to have
 * fetched that sprite first.
 */
using UnityEngine;

public class UICompass : MonoBehaviour
{
	const float IMG_LENGTH = 798f;
	const float IMG_FST_X = 188.5f;

	[SerializeField]
	private GameObject m_CompassImg;
	[SerializeField]
	private Camera m_Camera;

	private UISprite m_ImgUISprite;

	public void Init()
	{
		m_ImgUISprite = m_CompassImg.GetComponent<UISprite>();
		SetDisp( false );
	}

	public void SetDisp( bool disp )
	{
		m_ImgUISprite.enabled = disp;
	}
	
	void Start () 
	{
	
	}                      	

	void Update () 
	{
		Vector3 pos = m_CompassImg.transform.localPosition;
		// Yaw 90° gives rate 0.25 and x = 188.5 − 199.5 = −11. Yaw 300° gives x ≈ −476.5, which is
		// past −410, so the strip wraps to about 321.5.
		pos.x = IMG_FST_X - IMG_LENGTH * GetAngleRate();
		if (pos.x < -410f) 
		{
			pos.x += IMG_LENGTH;
		} 
		else if(pos.x > 388f)
		 {
			pos.x -= IMG_LENGTH;
		}
		m_CompassImg.transform.localPosition = pos;

	}

	float GetAngleRate()
	{
		float rate = m_Camera.transform.eulerAngles.y / 360f;
		return rate;
	}
}
