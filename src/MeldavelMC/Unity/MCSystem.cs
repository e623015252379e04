using System;
using UnityEngine;

namespace MeldavelMC.Unity
{
	/// <summary>
	/// Device folders and ids. Permanent data (saves, key chain) and caches (downloads) live in the
	/// engine's persistent and cache folders.
	/// </summary>
	public static class MCSystem
	{
		private static readonly DateTime UNIX_EPOCH = new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc );

		public static string PermanentDirectoryPath { get { return Application.persistentDataPath; } }
		public static string CachesDirectoryPath { get { return Application.temporaryCachePath; } }

		public static string GenerateUUID()
		{
			return Guid.NewGuid().ToString();
		}

		/// <summary>
		/// Seconds since 1970-01-01 UTC; a local or unspecified time is taken as device local time.
		/// </summary>
		public static ulong GetUnixTimeFrom( DateTime time )
		{
			return (ulong)( time.ToUniversalTime() - UNIX_EPOCH ).TotalSeconds;
		}
	}
}
