/*
 * Gives each test a fresh engine world and its own temporary data folder, named in
 * ZALDENEX_DATA_DIR, then resets and deletes both on dispose; parallel tests are disabled because
 * that variable is process-wide.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace ZALDENEXTests
{
	/// <summary>
	/// Each test runs in a fresh engine world with its own data folder.
	/// </summary>
	public abstract class TestBase : IDisposable
	{
		protected readonly string DataDir;

		protected TestBase()
		{
			DataDir = Path.Combine( Path.GetTempPath(), "zaldenex-test-" + Guid.NewGuid().ToString( "N" ) );
			Directory.CreateDirectory( DataDir );
			Environment.SetEnvironmentVariable( "ZALDENEX_DATA_DIR", DataDir );
			Engine.Reset();
		}

		public virtual void Dispose()
		{
			Engine.Reset();
			// An IOException while deleting is swallowed, so a folder still in use stays behind
			// instead of failing the test.
			try { Directory.Delete( DataDir, true ); } catch( IOException ) { }
		}

		protected static void Frames( int n )
		{
			for( int i = 0; i < n; i++ ) Engine.Step();
		}
	}
}
