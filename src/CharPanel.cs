/*
 * Holds one entry in the character grid. It keeps the avatar's table index and forwards a tap to
 * CharSelect with that index. It also hides its NEW label the first time it is checked and toggles
 * its selection marker on request.
 */
using UnityEngine;

public class CharPanel : MonoBehaviour
{
	private bool							isChecked						= false;
	private Transform						m_CharaFace_Select				= null;

	public int								id								{ get; set; }
	public string							charaName						{ get; set; }
	public string							text							{ get; set; }

	void Awake()
	{
		charaName							= "No-Name";
		text								= "No-Text";
		isChecked							= false;
		// The marker child is looked up once here. setSelectedMarkerActive depends on it being
		// present in the prefab.
		m_CharaFace_Select					= transform.FindChild ( "CharaFace_Select" );
	}

	/// <summary>
	/// The face sprite is loaded asynchronously through the app's character asset loader.
	/// </summary>
	public void SetThumbnailTexture( string _texName )
	{
        ZALDENEXApp.SharedInstance.CharaAssets.LoadIcon(transform.FindChild("Sprite_Face").GetComponent<UISprite>(), _texName);
    }


    /// <summary>
    /// Hiding NEW is one-way: nothing in these files shows it again.
    /// </summary>
    public void Checked()
	{
		isChecked = true;
		transform.FindChild ("Text_NEW").gameObject.SetActive ( false );
	}

	public void setSelectedMarkerActive(bool active)
	{
		m_CharaFace_Select.gameObject.SetActive ( active );
	}
	
	//*******************************************
	// ボタン
	//*******************************************
	void OnSelectBtn()
	{
		// The index goes to CharSelect before the panel marks itself checked. That way the server
		// icon-set request for a never-set icon is decided from the player's stored state, not
		// from this panel's flag.
		CharSelect.SharedInstance.SetCharInfo ( id );
		if ( !isChecked )
		{  
			Checked ();
		}
	}
}
