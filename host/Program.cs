using System;
using System.Text;
using UnityEngine;
using ZALDENEXServer;

namespace ZALDENEXHost
{
	/// <summary>
	/// The host example: starts the game server stand-in on loopback, builds the first scene and
	/// runs frames, reading commands: tap NAME, type NAME TEXT, show, wait N, quit.
	/// </summary>
	public static class Program
	{
		public static int Main( string[] args )
		{
			GameServer server = GameServer.Start();
			Environment.SetEnvironmentVariable( "ZALDENEX_BOOT_URL", server.Url );
			FirstScene.RegisterLevels();
			FirstScene.Build();
			Engine.Step();

			string line;
			while( ( line = Console.ReadLine() ) != null )
			{
				string[] words = line.Trim().Split( new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries );
				if( words.Length == 0 ) continue;
				switch( words[ 0 ] )
				{
				case "tap":
					GameObject go = words.Length > 1 ? GameObject.Find( words[ 1 ] ) : null;
					if( go == null || !UICamera.Tap( go ) ) Console.WriteLine( "no tap: " + ( words.Length > 1 ? words[ 1 ] : "" ) );
					Engine.Step();
					break;
				case "type":
					// type PATH TEXT: the text typed into that input field
					string[] field = words.Length > 1 ? words[ 1 ].Split( new[] { ' ' }, 2 ) : new string[0];
					GameObject input = field.Length > 1 ? GameObject.Find( field[ 0 ] ) : null;
					if( input == null || input.GetComponents<UIInput>().Length == 0 ) Console.WriteLine( "no input: " + ( field.Length > 0 ? field[ 0 ] : "" ) );
					else input.GetComponent<UIInput>().text = field[ 1 ];
					Engine.Step();
					break;
				case "wait":
					int n;
					if( words.Length < 2 || !int.TryParse( words[ 1 ], out n ) ) n = 1;
					for( int i = 0; i < n; i++ ) Engine.Step();
					break;
				case "show":
					Console.Write( Show() );
					break;
				case "quit":
					server.Stop();
					return 0;
				default:
					Console.WriteLine( "commands: tap NAME, type NAME TEXT, show, wait N, quit" );
					break;
				}
			}
			server.Stop();
			return 0;
		}

		// The active objects, indented by depth, with the text of their labels; a widget not drawn says (hidden), a button that takes no taps (off).
		public static string Show()
		{
			StringBuilder sb = new StringBuilder();
			foreach( GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>() )
			{
				if( go.transform.parent == null ) Show( go.transform, 0, sb );
			}
			return sb.ToString();
		}

		static void Show( Transform t, int depth, StringBuilder sb )
		{
			if( !t.gameObject.activeSelf ) return;
			sb.Append( ' ', depth * 2 ).Append( t.name );
			// GetComponents: a placeholder would add the label that GetComponent asks for.
			foreach( UILabel label in t.GetComponents<UILabel>() )
			{
				if( !string.IsNullOrEmpty( label.text ) ) sb.Append( " \"" ).Append( label.text ).Append( '"' );
			}
			foreach( UIWidget widget in t.GetComponents<UIWidget>() )
			{
				if( !widget.enabled ) sb.Append( " (hidden)" );
			}
			foreach( UIButton button in t.GetComponents<UIButton>() )
			{
				if( !button.isEnabled ) sb.Append( " (off)" );
			}
			sb.Append( '\n' );
			for( int i = 0; i < t.childCount; i++ ) Show( t.GetChild( i ), depth + 1, sb );
		}
	}
}
