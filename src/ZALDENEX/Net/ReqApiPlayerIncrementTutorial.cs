namespace ZALDENEX.Net
{
	/// <summary>REQ_API_PLAYER_INCREMENT_TUTORIAL (only the common fields)</summary>
	public class ReqApiPlayerIncrementTutorial : ReqApiBase
	{
	}
}
