using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MeldavelMC.Unity.Net
{
	/// <summary>
	/// A host object for coroutines of plain classes. It survives level loads; with
	/// DestroyAutomatically (the default) it goes away when the coroutine given to Exec ends,
	/// otherwise the owner calls Dispose.
	/// </summary>
	public class MCCoroutineObject : MonoBehaviour
	{
		private static readonly List<MCCoroutineObject> s_objects = new List<MCCoroutineObject>();

		public bool DestroyAutomatically { get; set; }

		public static MCCoroutineObject Create()
		{
			GameObject go = new GameObject( "MCCoroutineObject" );
			DontDestroyOnLoad( go );
			MCCoroutineObject co = go.AddComponent<MCCoroutineObject>();
			co.DestroyAutomatically = true;
			s_objects.Add( co );
			return co;
		}

		public static void ExecCoroutine( IEnumerator routine )
		{
			Create().Exec( routine );
		}

		/// <summary>
		/// Stops the coroutines of every live object and destroys them all.
		/// </summary>
		public static void StopAll()
		{
			foreach( MCCoroutineObject co in s_objects.ToArray() )
			{
				co.StopAllCoroutines();
				co.Dispose();
			}
		}

		public void Exec( IEnumerator routine )
		{
			StartCoroutine( ExecProc( routine ) );
		}

		public void Dispose()
		{
			s_objects.Remove( this );
			Destroy( gameObject );
		}

		private IEnumerator ExecProc( IEnumerator routine )
		{
			yield return StartCoroutine( routine );
			if( DestroyAutomatically ) Dispose();
		}

		void OnDestroy()
		{
			s_objects.Remove( this );
		}
	}
}
