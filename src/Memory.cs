/// <summary>
/// Memory housekeeping between heavy steps (pack writes, asset unloads).
/// </summary>
public static class Memory
{
	public static void GCCollect()
	{
		System.GC.Collect();
	}
}
