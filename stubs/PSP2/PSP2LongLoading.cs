// Stand-in for the PS Vita plug-in's long-loading indicator (PSP2LongLoading): keeps the progress reported; nothing is drawn.
public class PSP2LongLoading
{
	private static float ms_Progress;

	/// <summary>rate runs from 0 to 1.</summary>
	public static void UpdateProgress( float rate )
	{
		ms_Progress = rate;
	}
}
