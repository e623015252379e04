// Stand-in for the Adjust SDK (com.adjust.sdk): the server environment.
namespace com.adjust.sdk
{
	public enum AdjustEnvironment
	{
		Production,
	}
}
