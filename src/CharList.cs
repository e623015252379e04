/*
 * Builds the character selection grid from the avatar table. It creates one panel for each avatar,
 * except an entry with Startup 99 whose icon is still locked. Each panel gets its table index,
 * name and text. The thumbnail is loaded only for unlocked icons. The NEW label is cleared for
 * icons that have been set before. The grid is repositioned once all panels exist.
 */
using UnityEngine;

public class CharList : MonoBehaviour 
{
	public GameObject charPanelObj;
	//*******************************************
	// 全てのキャラリスト
	//*******************************************
	public void InitCharList()
	{
		Transform tGrid = transform.FindChild("Grid");

		int infoNum = AvatarInfo.GetNum ();

		for ( int i = 0; i < infoNum; ++i )
		{
			AvatarInfo info = AvatarInfo.GetInfoByIdx ( i );
			// Startup 99 entries are hidden until unlocked, so panel indices can skip numbers. For
			// example, skipping index 2 leaves CharPanel02 followed by CharPanel04.
			if ( info.Startup == 99 && !GameMng.Inst.PlayerInfo.Icon.CheckUnLock ( info.TemplateID ) )
				continue;
			GameObject newPanel = (GameObject)Instantiate( charPanelObj );
			newPanel.name = string.Format("CharPanel{0:00}" ,(i + 1));
			newPanel.transform.parent 			= tGrid;
			newPanel.transform.localPosition 	= new Vector3 ( 0, 0, 20 );
			newPanel.transform.localScale 		= new Vector3 ( 1, 1, 1 );
			CharPanel newPanelScr = newPanel.GetComponent<CharPanel> ();
			// The id is the table index, not the TemplateID. CharSelect later compares it with
			// AvatarInfo.Index to place the selection marker.
			newPanelScr.id			= i;
			newPanelScr.charaName	= info.Name;
			newPanelScr.text		= info.Text;
			// Locked panels keep the prefab's default face sprite.
			if ( GameMng.Inst.PlayerInfo.Icon.CheckUnLock ( info.TemplateID ) )
				newPanelScr.SetThumbnailTexture( info.ThumbTexName );
			if ( !GameMng.Inst.PlayerInfo.Icon.CheckNeverSet ( info.TemplateID  ) )
				newPanelScr.Checked ();
		}

		Transform tGridGameObject = tGrid.gameObject.transform;
		UIGrid uiGrid = tGridGameObject.gameObject.GetComponent< UIGrid > ();
		// Reposition runs after the loop so the grid lays out every new child at once.
		uiGrid.Reposition ();
	}
}
