/*
 * Prepares one league button: names it by creation order, resets its local position and scale
 * under the grid, writes two localized sprite names into its atlas loader's widgets, then loads
 * the atlas for the current starting language.
 */
using System;
using UnityEngine;

public class UIVariableLeagueBtn : MonoBehaviour
{
	[SerializeField]
	private AtlasLoader _AtlasLoader;

	public void Init(Int32 createNo,Int32 nameIndex)
	{
		name = "league_display" + createNo;
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
        
        // リソースのロードに失敗した時の為に、既存のリソースを書き換える
        AtlasLoader.WidgetObj[] widgets = _AtlasLoader._Widgets;
        // The name index is zero-padded to three digits, so 7 becomes "007" in both keys.
        widgets[0]._SpriteName = Localization.Localize("TEX_DEADMAN_AUTO_PARTY_BN_LINE_" + nameIndex.ToString("000"));
        widgets[1]._SpriteName = Localization.Localize("TEX_DEADMAN_AUTO_PARTY_BN_" + nameIndex.ToString("000"));

        // The starting language's enum value is appended as an integer to the atlas file name.
        _AtlasLoader.Load(_AtlasLoader.AtlasFileName + (int)Localization.instance.StartingLanguage, null);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
