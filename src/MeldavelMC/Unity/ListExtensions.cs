using System;
using System.Collections.Generic;

namespace MeldavelMC.Unity
{
	/// <summary>
	/// Lets a List serve as a first-in first-out queue while it stays a List (Count, Clear, index).
	/// </summary>
	public static class ListExtensions
	{
		public static void Enqueue<T>( this List<T> list, T item )
		{
			list.Add( item );
		}

		public static T Dequeue<T>( this List<T> list )
		{
			if( list.Count == 0 ) throw new InvalidOperationException( "The list is empty." );
			T item = list[ 0 ];
			list.RemoveAt( 0 );
			return item;
		}
	}
}
