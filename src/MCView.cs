/*
 * Base view that indexes UILabel, UIButtonMessage and UISprite components, found on this object
 * and its children (inactive ones included), by GameObject name. Each InitInternal method fills
 * its dictionary once. The Remove methods destroy an entry's GameObject and drop its key, and do
 * nothing until the matching InitInternal has run. IsVisible switches every UIPanel and the
 * buttons together. OnDestroy empties the dictionaries and sets IsDestroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class MCView : MonoBehaviour
{
	public 	Dictionary<string, UIButtonMessage> Buttons {	get; private set; }
	public 	Dictionary<string, UILabel> Labels {	get; private set; }
	public 	Dictionary<string, UISprite> Sprites {	get; private set; }
	public	bool	IsDestroyed{ get; private set; }

	
	/// <summary>
	/// Unity's overloaded equality makes this true for a destroyed object, not only for a null
	/// reference.
	/// </summary>
	protected	bool	isLost{ get { return ( this == null || gameObject == null ); }}

	
	protected virtual void OnDestroy()
	{
		if( Labels != null ) Labels.Clear();
		if( Buttons != null ) Buttons.Clear();
		if( Sprites != null ) Sprites.Clear();
		
		IsDestroyed = true;
	}

	
	protected void InitInternalLabel( bool isLocalize = false )
	{
		if( Labels != null ) return;
		  
		Labels = new Dictionary<string, UILabel>();
		foreach( var lab in GetComponentsInChildren<UILabel>( true ) ){
			if( isLocalize ){
				//Locとついてないラベルを一応チェック
				var loc = lab.gameObject.GetComponent<UILocalize>();
				if( loc == null ) lab.gameObject.AddComponent<UILocalize>();		//なかったら付ける
			}
			// Names are the keys, so when names repeat only the first component found is kept.
			if( Labels.ContainsKey( lab.gameObject.name ) ) continue;
			Labels.Add( lab.gameObject.name, lab );
		}
	}
	
	
	protected void RemoveLabel( string key )
	{
		if( Labels == null || !Labels.ContainsKey( key ) ) return;

		// Destroys the whole GameObject, not just the label component.
		Destroy( Labels[ key ].gameObject );
		Labels.Remove( key );
	}


	protected void InitInternalButton( bool isRecall = false )
	{
		if( Buttons != null ) return;
		
		Buttons = new Dictionary<string, UIButtonMessage>();
		foreach( var btn in GetComponentsInChildren<UIButtonMessage>( true ) ){
			if( Buttons.ContainsKey( btn.gameObject.name ) ) continue;
			Buttons.Add( btn.gameObject.name, btn );
		}

		// With isRecall and no messages found, a UIButtonMessage is added to every UIButton and
		// the dictionary is discarded and rebuilt. The rebuild passes no isRecall, so this branch
		// cannot run again.
		if( isRecall && Buttons.Count == 0 ){
			foreach( var btn in GetComponentsInChildren<UIButton>( true ) ){
				btn.gameObject.AddComponent<UIButtonMessage>();
			}
			Buttons.Clear();
			Buttons = null;
			InitInternalButton();
		}
	}
	
	
	protected void RemoveButton( string key )
	{
		if( Buttons == null || !Buttons.ContainsKey( key ) ) return;
		
		Destroy( Buttons[ key ].gameObject );
		Buttons.Remove( key );
	}

	
	protected void InitInternalPSP2Cursor()
	{
	}

	
	protected void UpdateInternalPSP2Cursor()
	{
	}

	
	protected void InitInternalSprite()
	{
		if( Sprites != null ) return;
		
		Sprites = new Dictionary<string, UISprite>();
		foreach( var spr in GetComponentsInChildren<UISprite>( true ) ){
			if( Sprites.ContainsKey( spr.gameObject.name ) ) continue;
			Sprites.Add( spr.gameObject.name, spr );
		}
	}
	
	
	protected void RemoveSprite( string key )
	{
		if( Sprites == null || !Sprites.ContainsKey( key ) ) return;

		Destroy( Sprites[ key ].gameObject );
		Sprites.Remove( key );
	}
	

	public	bool	IsEnableButton{
		set {
			foreach( var btn in GetComponentsInChildren<UIButton>(true) ) btn.SetEnable( value );
			foreach( var imageBtn in GetComponentsInChildren<UIImageButton>(true) ) imageBtn.SetEnable( value );
		}
	}
	

	public	bool	IsVisible{
		set {
			foreach( var panel in GetComponentsInChildren<UIPanel>(true) ){
				panel.enabled = value;
			}
			IsEnableButton = value;
		}
	}
}
