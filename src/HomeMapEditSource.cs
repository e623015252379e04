using UnityEngine;

public class HomeMapEditSource : MonoBehaviour 
{
	/// <summary>
	/// Only holds references set in the inspector; there is no behaviour here.
	/// </summary>
	public GameObject[] BUILDING;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
