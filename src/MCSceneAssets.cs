using UnityEngine;

/// <summary>
/// Scene prefabs live under Resources/Scene/; the path given is relative to that folder.
/// </summary>
public static class MCSceneAssets
{
	private const string ROOT = "Scene/";

	public static GameObject Load( string path )
	{
		return Resources.Load( ROOT + path, typeof( GameObject ) ) as GameObject;
	}

	public static Object Load( string path, System.Type type )
	{
		return Resources.Load( ROOT + path, type );
	}

	public static T Load<T>( string path ) where T : Object
	{
		return Resources.Load( ROOT + path, typeof( T ) ) as T;
	}
}
