using UnityEngine;

public class HideOnJudge : MonoBehaviour
{
	[SerializeField]
	bool	_Default = true;
	
	// Use this for initialization
	void Awake () 
	{
		// Sets the starting state from the inspector, then Start hides the object anyway.
		enabled = _Default;
		gameObject.SetActive( _Default );
	}
	
	// Use this for initialization
	void Start () 
	{
		gameObject.SetActive( false );
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
