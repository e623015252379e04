/*
 * Arena banner variant of the banner view base, adding only empty Start and Update hooks.
 */
using UnityEngine;
using UnityEngine.Serialization;

public sealed class DSUI_AreanaBannerView : IDSUI_BannerView
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
