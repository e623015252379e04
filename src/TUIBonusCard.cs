/*
 * Shows or hides the login bonus card. Init prepares the sprite table and hides both sprites.
 * DispOn looks up the card template in the player's present data, requests its atlas, and enables
 * the card and text sprites.
 */
using UnityEngine;
using ZALDENEX.Net;

public class TUIBonusCard : MCView
{
	public TUIBonusCard()
	{

	}

	public void Init()
	{
		InitInternalSprite();
		DispOff();
	}

	public void DispOff()
	{
		Sprites[ "card" ].enabled = false;
		Sprites[ "Text_BunusCard" ].enabled = false;

	}

	public void DispOn()
	{

		//カードスプライトの読み込み

		var jsonData = GameMng.Inst.PlayerInfo.Present;
		var resourceData = CardResources.GetResourceData( jsonData.GetLoginCardTemplateID() );
		
		
		// The atlas and sprite name are applied only when the loader invokes this callback. The
		// enable calls below run as soon as LoadCardAtlas returns, whether or not the callback has
		// fired yet.
		ZALDENEXApp.SharedInstance.CardAssets.LoadCardAtlas( CardResourceDefine.ESpriteType.eCard, resourceData.FileName, ( UIAtlas atlas ) =>{
			Sprites["card"].atlas = atlas;
			Sprites["card"].spriteName = resourceData.GetSlicedName(CardResourceDefine.ESpriteType.eCard);
		} );

		Sprites[ "card" ].enabled = true;
		Sprites[ "Text_BunusCard" ].enabled = true;
	}

	void Start()
	{

	}

	void Update()
	{

	}
}
