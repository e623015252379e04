// Stand-in for the Adjust SDK (com.adjust.sdk): the attribution passed to the changed-callback; no attribution arrives here.
namespace com.adjust.sdk
{
	public class AdjustAttribution
	{
	}
}
