/*
 * Enum telling whether a variable is a local or an argument.
 */
namespace MsgPack.Compiler
{
	public enum VariableType
	{
		Local = 0,
		Arg = 1,
	}
}
