/*
 * Shows an event billboard image loaded from local banner storage. The texture stays hidden until
 * a load succeeds, and the held texture is destroyed when it is replaced or when the object is
 * destroyed.
 */
using UnityEngine;

public class UIPayEventSignBoard : MCView
{
	[SerializeField]
	UITexture m_Texture;
	
	public UITexture Texture {
		get {
			return m_Texture;
		}
	}
	
	public void Init (string filepath)
	{
		m_Texture.enabled = false;
		originalScale = m_Texture.transform.localScale;

		ZALDENEXApp.SharedInstance.BannerAsset.LoadFromLocal<Texture2D> (
			BannerAssetManager.EBanner.eEventBillbord, 
			( bool success, Texture2D arg2 ) => {
				if (!success) {
					return;
				}

				SetTexture (arg2);
			},
			filepath);
	}
	
	Texture2D m_tex2D;
	
	/// <summary>
	/// Ignored when either the target widget or the loaded texture is null, which leaves the old
	/// image in place.
	/// </summary>
	void SetTexture (Texture2D sourceTex)
	{
		if (m_Texture == null || sourceTex == null) {
			return;
		}

		//古いテクスチャー削除  
		if (m_tex2D != null) {  
			Destroy (m_tex2D);  
			m_tex2D = null;  
		}  

		m_tex2D = sourceTex;
		m_Texture.mainTexture = sourceTex as Texture;
		m_Texture.enabled = true;
	}
	
	Vector3 originalScale;
	
	void OnDestroy ()
	{
		//古いテクスチャー削除  
		if (m_tex2D != null) {  
			Destroy (m_tex2D);  
			m_tex2D = null;  
		}  
	}
}
