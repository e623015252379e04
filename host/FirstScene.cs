using System;
using UnityEngine;

namespace ZALDENEXHost
{
	/// <summary>
	/// The game's first (title) scene as the scene file holds it (map.md §1.1), and the levels that
	/// Application.LoadLevel reaches, each built from its scene class.
	/// </summary>
	public static class FirstScene
	{
		public static void RegisterLevels()
		{
			Engine.RegisterLevel( "Title", BuildTitleLevel );
			Engine.RegisterLevel( "Reboot", Reboot );
			// Each level's scene object carries its scene class (Define.EScene without the "e").
			Engine.RegisterLevel( "Hunt", typeof( SceneHunt ) );
			Engine.RegisterLevel( "Colosseum", typeof( SceneColosseum ) );
			Engine.RegisterLevel( "Mission", typeof( SceneMission ) );
			Engine.RegisterLevel( "DeckEdit", typeof( SceneDeckEdit ) );
			Engine.RegisterLevel( "ZombieSelect", typeof( SceneZombieSelect ) );
			Engine.RegisterLevel( "CharSelect", typeof( CharSelect ) );
			Engine.RegisterLevel( "ZombieMergeEmpower", typeof( SceneZombieMergeEmpower ) );
			Engine.RegisterLevel( "Zukan", typeof( App.SceneZukan ) );
			Engine.RegisterLevel( "HuntResult", typeof( SceneHuntResult ) );
			Engine.RegisterLevel( "Azito", typeof( SceneAzito ) );
			Engine.RegisterLevel( "Home", typeof( SceneHome ) );
			Engine.RegisterLevel( "CardBattle", typeof( SceneCardBattle ) );
			Engine.RegisterLevel( "MedalExchange", typeof( SceneMedalExchange ) );
			Engine.RegisterLevel( "Pay", () => UnityEngine.Object.Instantiate( Resources.Load( "Scene/Pay/ScenePay" ) ) );	// its scene file: the shop UI under Root2D
			Engine.RegisterLevel( "Campaign", typeof( SceneCampaign ) );
		}

		// The whole first scene: the persistent managers, then the title level.
		public static void Build()
		{
			// AppMng wakes first: it makes GameMng, the sound players, NetMng and the analytics object.
			Add<AppMng>( "AppMng" );
			Add<MCUIManager>( "MCUIManager" );
			Localization loc = Add<Localization>( "Localization" );
			loc.StartingLanguage = NCLanguage.Japanese;
			Add<FadeCtrl>( "FadeCtrl" );
			Add<NotificationControl>( "NotificationControl" );
			// Kept for the whole run like the managers above: they save on pause/quit and listen to the billing plug-in.
			UnityEngine.Object.DontDestroyOnLoad( Add<LifeCycleControl>( "LifeCycleControl" ).gameObject );
			UnityEngine.Object.DontDestroyOnLoad( Add<StoreKitEventListenerCreater>( "StoreKitEventListenerCreater" ).gameObject );

			GameObject app = Engine.CreateSceneObject( "ZALDENEXApp" );
			Child<CardAssetManager>( app, "CardAssetManager" );
			Child<MapAssetManager>( app, "MapAssetManager" );
			Child<ModelAssetManager>( app, "ModelAssetManager" );
			Child<ItemIconAssetManager>( app, "ItemIconAssetManager" );
			Child<BattleEffectAssetManager>( app, "BattleEffectAssetManager" );
			Child<CharaAssetManager>( app, "CharaAssetManager" );
			Child<SilhouetteIconAssetManager>( app, "SilhouetteIconAssetManager" );
			Child<AttributeIconAssetManager>( app, "AttributeIconAssetManager" );
			Child<BannerAssetManager>( app, "BannerAssetManager" );
			app.AddComponent<ZALDENEXApp>();

			BuildTitleLevel();
		}

		// Title: the UI root "UI_Title" with the title's screens and camera, and "Scene_Title".
		public static void BuildTitleLevel()
		{
			GameObject ui = Engine.CreateSceneObject( "UI_Title" );
			Child<Camera>( ui, "Camera" ).gameObject.AddComponent<UICamera>();
			TUITitle title = Child<TUITitle>( ui, "TUITitle" );
			TUINewRegister register = Child<TUINewRegister>( ui, "TUINewRegister" );
			UIInfobar infobar = Child<UIInfobar>( ui, "UIInfobar" );
			TUILoginBonus bonus = Child<TUILoginBonus>( ui, "TUILoginBonus" );
			TUILoginCampaign campaign = Child<TUILoginCampaign>( ui, "TUILoginCampaign" );

			GameObject go = new GameObject( "Scene_Title" );
			SceneTitle scene = go.AddComponent<SceneTitle>();
			scene.UIBase = ui;
			scene.m_titleView = title;
			scene.m_newRegisterView = register;
			scene.m_infoHUDView = infobar;
			scene.m_loginBonusView = bonus;
			scene.m_loginCampaignView = campaign;
		}

		// "Reboot": every restart goes through it; it clears the run and starts the first scene again. A hunt result
		// kept for resending (HuntControl) lives on.
		static void Reboot()
		{
			foreach( GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>() )
			{
				if( go != null && go.transform.parent == null && go.GetComponents<HuntControl>().Length == 0 ) UnityEngine.Object.DestroyImmediate( go );
			}
			Build();
		}

		static T Add<T>( string name ) where T : Component
		{
			return Engine.CreateSceneObject( name ).AddComponent<T>();
		}

		static T Child<T>( GameObject parent, string name ) where T : Component
		{
			GameObject go = Engine.CreateSceneObject( name );
			go.transform.parent = parent.transform;
			return go.AddComponent<T>();
		}
	}
}
