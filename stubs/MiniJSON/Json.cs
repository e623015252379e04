// Stand-in for the MiniJSON plug-in: the files import the namespace but call nothing in it, so it holds only this type.
namespace MiniJSON
{
	internal static class Json
	{
	}
}
