// Stand-in for the Adjust SDK (com.adjust.sdk): the SDK's log level.
namespace com.adjust.sdk
{
	public enum AdjustLogLevel
	{
		Error,
	}
}
