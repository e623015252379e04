/*
 * Shows an event billboard: Create instantiates the Home/SignBoard prefab under a parent and
 * stores a file path, then Start asks the banner asset manager for the locally stored texture at
 * that path and displays it stretched to the banner size. The component owns the texture it
 * receives and destroys it when it is replaced or when the object is destroyed. The nested Loader
 * downloads the same banner kind from the server for a path; the delegate present when the
 * download finishes is called once and then cleared.
 */
using System;
using UnityEngine;

public class LoadEventBillbord : MonoBehaviour
{
	public UITexture Texture
	{
		get
		{
			return this.m_Texture;
		}
	}

	public bool isTextureSetted
	{
		get
		{
			return this.m_isTextureSetted;
		}
	}

	public static LoadEventBillbord Create(GameObject m_parent, string filepath)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(MCSceneAssets.Load("Home/SignBoard")) as GameObject;
		gameObject.transform.parent = m_parent.transform;
		// Starts one banner width to the left of the parent's origin, e.g. -BANNER_SIZE_X on X
		// with Y and Z at zero.
		gameObject.transform.localPosition = new Vector3((float)(-(float)HomeUISignBoard.BANNER_SIZE_X), 0f, 0f);
		LoadEventBillbord component = gameObject.GetComponent<LoadEventBillbord>();
		// Runs right after instantiation and before Unity calls Start, so the path is already
		// stored when loading begins.
		component.Init(filepath);
		return component;
	}

	private void Init(string filepath)
	{
		// Falls back to the UITexture on the same object when none was assigned in the inspector.
		if (this.m_Texture == null)
		{
			this.m_Texture = base.GetComponent<UITexture>();
		}
		this.m_filepath = filepath;
	}

	private void Start()
	{
		// On a failed load nothing is displayed and isTextureSetted stays false.
		ZALDENEXApp.SharedInstance.BannerAsset.LoadFromLocal<Texture2D>(BannerAssetManager.EBanner.eEventBillbord, delegate(bool success, Texture2D arg2)
		{
			if (!success)
			{
				return;
			}
			this.SetTexture(arg2);
		}, this.m_filepath);
	}

	private void SetTexture(Texture2D sourceTex)
	{
		if (this.m_Texture == null || sourceTex == null)
		{
			return;
		}
		// The previously received texture is destroyed before the new one is taken over, so only
		// one owned texture exists at a time.
		if (this.m_tex2D != null)
		{
			UnityEngine.Object.Destroy(this.m_tex2D);
			this.m_tex2D = null;
		}
		this.m_tex2D = sourceTex;
		this.m_Texture.mainTexture = sourceTex;
		this.m_Texture.MakePixelPerfect();
		// This scale is set after MakePixelPerfect and replaces the scale it computed with the
		// fixed banner dimensions.
		this.m_Texture.transform.localScale = new Vector3((float)HomeUISignBoard.BANNER_SIZE_X, (float)HomeUISignBoard.BANNER_SIZE_Y, 0f);
		this.m_isTextureSetted = true;
	}

	/// <summary>
	/// Frees the owned texture along with the billboard.
	/// </summary>
	private void OnDestroy()
	{
		if (this.m_tex2D != null)
		{
			UnityEngine.Object.Destroy(this.m_tex2D);
			this.m_tex2D = null;
		}
	}

	[SerializeField]
	private UITexture m_Texture;

	private bool m_isTextureSetted;

	private Texture2D m_tex2D;

	private string m_filepath = string.Empty;

	/// <summary>
	/// Plain helper object, not a component, that pairs a banner path with an index for the caller.
	/// </summary>
	public class Loader
	{
		public int Index
		{
			get
			{
				return this.m_index;
			}
		}

		public static LoadEventBillbord.Loader Create(string filepath, int index)
		{
			LoadEventBillbord.Loader loader = new LoadEventBillbord.Loader();
			loader.init(filepath, index);
			return loader;
		}

		private void init(string filepath, int index)
		{
			this.m_filepath = filepath;
			this.m_index = index;
		}

		public void setDelegate(Action<bool> didLoad)
		{
			this.m_ActDidLoad = didLoad;
		}

		/// <summary>
		/// Returns false without sending anything while the app is not ready; otherwise the
		/// download request is issued and true is returned before it completes.
		/// </summary>
		public bool load()
		{
			if (!ZALDENEXApp.IsReady)
			{
				return false;
			}
			ZALDENEXApp.SharedInstance.BannerAsset.LoadFromServer(BannerAssetManager.EBanner.eEventBillbord, delegate(bool success)
			{
				if (this.m_ActDidLoad != null)
				{
					this.m_ActDidLoad(true);
					this.m_ActDidLoad = null;
				}
			}, this.m_filepath, false);
			return true;
		}

		private Action<bool> m_ActDidLoad;

		private string m_filepath;

		/// <summary>
		/// Stays -1 until Create passes an index.
		/// </summary>
		private int m_index = -1;
	}
}
