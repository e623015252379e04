namespace MeldavelMC.Unity
{
	/// <summary>
	/// File write policy. While the boot load runs, ZALDENEX.IO.File writes each file through a
	/// temporary copy, so a boot that is cut off never leaves a half-written pack behind.
	/// </summary>
	public static class FileIOHelper
	{
		public static bool IsBootLoad { get; set; }
	}
}
