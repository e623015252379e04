/*
 * Single-method contract for types that can send a change event.
 */
namespace ZALDENEX.Net
{
	public interface ISendChangeEvent
	{
		void SendChangeEvent();
	}
}
