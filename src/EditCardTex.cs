/*
 * Loads card atlases through CardAssets and assigns them to UISprites, either the child
 * "Background" sprite or one the caller passes in. The atlas name is the last '/'-separated
 * segment of the path. Loads finish asynchronously, so each callback checks whether this component
 * has been destroyed (this == null) before it touches a sprite. SetAtlas counts every delivery on
 * GraphicsMng, then enables or disables the sprite depending on whether the atlas is null.
 */
using UnityEngine;

public class EditCardTex : MonoBehaviour {

	UISprite m_backgroundSprite;

	public UISprite CardSprite
	{
		get {
			// Looks up the child lazily in case the property is read before Awake has run.
			if( m_backgroundSprite == null ) {
				setObjectPointer();
			}
			return m_backgroundSprite;
		}
	}

	void  Awake()
	{
		setObjectPointer();
	}

	public void  setObjectPointer()
	{
		// Only direct children are searched; if none is named "Background", m_backgroundSprite
		// stays null.
		UnityEngine.Transform child = gameObject.transform.FindChild("Background");
		if (child != null) {
			m_backgroundSprite = child.GetComponent<UISprite>();
		}
	}


		private void Load(CardResourceDefine.ESpriteType type, string path, System.Action< UIAtlas > didLoad){
			// For example, "card/small/c001" gives the atlas name "c001".
			string[] words = path.Split('/');
			string name = words[ words.Length - 1 ];
			ZALDENEXApp.SharedInstance.CardAssets.LoadCardAtlas( type, name, (atlas) => {
				didLoad(atlas);
			});
		}

	public void LoadToSetAtlas( CardResourceDefine.ESpriteType type, string strPath){
		Load( type, strPath, (atlas) => {
			SetAtlasToBackground(atlas);
		});
	}
	public void LoadToSetAtlas_Direct( CardResourceDefine.ESpriteType type, string strPath, ref UISprite sprite,string sliceName,string finalAtrasName = null){
			// A ref parameter cannot be captured by a lambda, so it is copied into a local first.
			UISprite tmpSliced = sprite;
			Load( type, strPath, (atlas) => {
				if( this == null){
					return;
				}
				SetAtlas(atlas,tmpSliced,sliceName);
			})
			;
	}
	public void LoadToSetAtlas( CardResourceDefine.ESpriteType type, string strPath, ref UISprite sprite, string sliceName, string finalAtrasName = null){
		string[] words = strPath.Split('/');
		// For eSmall, nothing is loaded if the sprite already has an atlas with that name. With no
		// finalAtrasName, the method calls itself once with the name filled in and then still goes
		// on to start its own load below.
		if(type == CardResourceDefine.ESpriteType.eSmall){
			if(sprite.atlas != null && sprite.atlas.name.CompareTo(words[ words.Length - 1 ])==0){
				return;
			}
			if(finalAtrasName == null){
				LoadToSetAtlas(CardResourceDefine.ESpriteType.eSmall, strPath, ref sprite ,sliceName , words[ words.Length - 1 ]);
			}
		}
		UISprite tmpSliced = sprite;
		Load( type, strPath, (atlas) => {
			if( this == null){
				return;
			}

			// When a final name is given, the assignment is skipped if the sprite already has that
			// atlas by the time the load completes.
			if(finalAtrasName != null){
				if(tmpSliced.atlas != null && tmpSliced.atlas.name.CompareTo(finalAtrasName)==0){
					return;
				}
			}

			SetAtlas(atlas,tmpSliced,sliceName);
		})
		;
	}
		
		public void LoadToSetAtlas( CardResourceDefine.ESpriteType type, string strPath, ref UISprite sprite ,System.Action didLoad){
			UISprite tmpSliced = sprite;
			Load( type, strPath, (atlas) => {
				// didLoad runs even when this component is gone, and in that case the sprite is
				// left untouched; string.Empty keeps the sprite's current spriteName.
				if( this != null){
					SetAtlas(atlas,tmpSliced,string.Empty);
				}
				didLoad();
			});
		}
		


	public void SetAtlasToBackground(UIAtlas atlas)
	{
		if( this == null ) {
			return;
		}
			
		if( m_backgroundSprite != null )
		{
			SetAtlas( atlas, m_backgroundSprite );
		}
	}

	public void SetAtlas(UIAtlas atlas,UISprite sprite,string sliceName = ""  )
	{
		// The counter goes up before the null checks, so every completed load is counted even if
		// nothing is assigned.
		GraphicsMng.Inst.IncrementLoadedCounter();
		if( gameObject == null) {
			return;
		}
		// A null atlas hides the sprite instead of leaving a stale image.
		sprite.enabled = atlas != null;
		sprite.atlas = atlas;
		// An empty sliceName keeps whatever sprite name was already set.
		if(sliceName != string.Empty){
			sprite.spriteName = sliceName;
		}
	}

	public void SetSpriteTargetToBackground( string spriteName)
	{
		if( m_backgroundSprite != null )
		{
			SetSpriteTarget( ref m_backgroundSprite, spriteName);
		}
	}

	public void SetSpriteTarget(ref UISprite sprite,string spriteName)
	{
		if(sprite == null){
			return;
		}
		sprite.spriteName = spriteName;
	}
}
