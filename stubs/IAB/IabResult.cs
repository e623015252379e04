// Stand-in for the Android in-app billing plug-in (IAB): the outcome of a failed store call.
public class IabResult
{
	private string m_Message;

	public IabResult( int response, string message )
	{
		Response = response;
		m_Message = message;
	}

	/// <summary>Store response code; -1005 means the user cancelled.</summary>
	public int Response { get; private set; }
}
