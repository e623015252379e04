/*
 * Base banner component that holds inspector-set sprite and hide-object arrays, both empty by
 * default, and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class IDSUI_BannerView : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	[SerializeField]
	private UISprite[] _Sprites = new UISprite[0];

	[SerializeField]
	private GameObject[] _HideObjects = new GameObject[0];
}
