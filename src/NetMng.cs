/*
 * Adds one NetMng to the given object at boot; later BootInit calls return early, and Init keeps
 * the object across scene loads and adds ZALDENEXNetManager.
 */
using UnityEngine;

/*
	起動GameObj後attachしてください
*/

public class NetMng : MonoBehaviour
{
	public static NetMng Inst{get; private set;}

	public static void BootInit(GameObject netObj)
	{
        if(Inst != null)
        {
            return;
        }

		Inst = netObj.AddComponent<NetMng>();
		Inst.Init();
	}

	void Start ()
	{
	}
	
	void Update ()
	{
	}

	void Init()
	{
		GameObject.DontDestroyOnLoad(this.gameObject);
		this.gameObject.AddComponent<ZALDENEXNetManager>();
	}
}
