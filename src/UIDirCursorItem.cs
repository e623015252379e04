/*
 * The gimmick direction cursor, whose two sprites are assigned in the inspector. Create finds it
 * under the sight panel and resets it, and Exec turns this object itself about Z and switches
 * which sprite is visible.
 */
using UnityEngine;

public class UIDirCursorItem : MCView 
{
	[SerializeField]
	private UISprite m_UISprite_Normal;
	[SerializeField]
	private UISprite m_UISprite_Break;
	

	public UIDirCursorItem()
	{
	}
	
	/// <summary>
	/// Takes the first UIDirCursorItem found under Sight. Returns null when none exists; Init
	/// runs only on a found item.
	/// </summary>
	public static UIDirCursorItem Create( )
	{	

		// The sight panel must exist at this path, because GameObject.Find returns null when it
		// does not.
		GameObject root = GameObject.Find( "UIHunt/UICamera/Anchor/Panel/Sight" );	

		UIDirCursorItem cursorParent = root.GetComponentInChildren<UIDirCursorItem>();

		if (cursorParent != null)
		{
			cursorParent.Init();
		}

		return cursorParent;
	}

	
	public void Exec(bool disp, float elrAngZ, bool isBreak)
	{
		if (disp) 
			{
			// Unlike the other cursor classes, this one rotates its own object, so the sprites
			// must be children of it.
			Vector3 vec = gameObject.transform.localEulerAngles;
			vec.z = elrAngZ;
			gameObject.transform.localEulerAngles = vec;
			m_UISprite_Normal.enabled = !isBreak;
			m_UISprite_Break.enabled = isBreak;
		}
		else 
		{
			m_UISprite_Normal.enabled = false;
			m_UISprite_Break.enabled = false;
		}
	}


	void Start () 
	{
	}                      	

	void Update () 
	{
	}

	/// <summary>
	/// Hides the break sprite and sets the normal sprite's image name once; Exec later switches
	/// visibility but never changes that name.
	/// </summary>
	void Init()
	{	
		m_UISprite_Break.enabled = false;
		m_UISprite_Normal.spriteName = "cursor_far";
	}
}
