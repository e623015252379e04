/*
 * Contract for types that fill themselves from an object array.
 */
namespace ZALDENEX.Net
{
	public interface IMsgPack
	{
		void Parse( object[] obj );
	}
}
