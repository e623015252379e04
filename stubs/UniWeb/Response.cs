// Stand-in for the UniWeb HTTP plug-in: the status and body of a finished request.
namespace UniWeb.HTTP
{
	public class Response
	{
		public Response( int status, byte[] bytes )
		{
			this.status = status;
			this.bytes = bytes;
		}

		public int status { get; private set; }

		public byte[] bytes { get; private set; }
	}
}
