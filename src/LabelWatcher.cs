using UnityEngine;

public class LabelWatcher : MonoBehaviour
{
	public	UILabel	_Label;
	public	bool	_isStrEmpty = true;
	
	private UIWidget m_Wiget;

	public	bool	isActive{ get { return ( _Label != null && m_Wiget != null ); }}


	// Use this for initialization
	void Awake()
	{
		// Prefers a UILabel on this object and falls back to a UISprite.
		m_Wiget = transform.GetComponent<UILabel>();
		if( m_Wiget == null ) {
			m_Wiget = transform.GetComponent<UISprite>();
		}
	}
	
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( !isActive ){
			return;
		}
		if( _isStrEmpty ){
			// Shows this widget only while the watched label is empty; false inverts this.
			m_Wiget.enabled = string.IsNullOrEmpty( _Label.text );
		}else{
			m_Wiget.enabled = !string.IsNullOrEmpty( _Label.text );
		}
	}
}
