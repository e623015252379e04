/*
 * Loads a UIAtlas asynchronously through the app's ItemIconAssets loader and keeps it for
 * subclasses, which use the helpers to put atlas sprites on NGUI sprites or mesh renderers. Init
 * starts the load, the callback stores the atlas and then runs didLoad, and isInit stays false
 * until that callback has run. Final drops the reference so a later Init loads again.
 */
using UnityEngine;

public class BaseAtlas
{
    protected UIAtlas m_Atlas;
    
    public bool isInit { get { return m_Atlas != null; } }
    
    /// <summary>
    /// Maps the bool to a load type: true loads as eItemIcon and false as eUIAsset; eEquipIcon can
    /// only be chosen through the other overload.
    /// </summary>
    protected void Init(string loadAtlasName, bool isItemIcon, System.Action didLoad=null)
    {
        if( isItemIcon )
            Init(loadAtlasName, ELoadType.eItemIcon, didLoad);
        else
            Init(loadAtlasName, ELoadType.eUIAsset, didLoad);
    }
    public enum ELoadType {
        eItemIcon = 0,
        eEquipIcon = 1,
        eUIAsset = 2,
    }
    public virtual void Init(string loadAtlasName, ELoadType loadType, System.Action didLoad=null)
    {
        if( loadAtlasName.Length <= 0 )
            return;
        // A second call after the atlas is stored is ignored, but one made while a load is still
        // pending starts another load, because m_Atlas is only set in the callback.
        if( m_Atlas != null )
            return;

        // アトラスの読み込み
        ZALDENEXApp.SharedInstance.ItemIconAssets.LoadAtlas(
            loadAtlasName,
            loadType,
            (UIAtlas uiAtlas)=> {
                m_Atlas = uiAtlas;
                if( didLoad != null )
                    didLoad();
                return;
            }
        );
    }
    public void Final()
    {
        m_Atlas = null;
    }
    
	protected void SetEnable( UISprite sprite, bool enable )
	{
		if( sprite != null )
			sprite.enabled = enable;
	}
	
	protected void SetEnable( MeshRenderer renderer, bool enable )
	{
		if( renderer != null )
			renderer.enabled = enable;
	}
	
    protected void SetSprite(UISprite sprite, UIAtlas atlas, string spriteName)
    {
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
    }
    protected void SetRenderer(MeshRenderer renderer, UIAtlas atlas, string spriteName)
    {
        UIAtlas.Sprite s = atlas.GetSprite(spriteName);
        // Fraction of the texture that the sprite covers, e.g. a 64-wide sprite on a 512-wide
        // texture gives 0.125; only the scale is set here, the texture offset is left unchanged.
        float   divX = s.outer.width / atlas.spriteMaterial.mainTexture.width;
        float   divY = s.outer.height / atlas.spriteMaterial.mainTexture.height;
        renderer.material.mainTexture       = atlas.texture;
        renderer.material.mainTextureScale  = new Vector2(divX, divY);
    }
}
