/// <summary>
/// Contract to turn an object into an object array and back.
/// </summary>
public interface IMsgPackSerializable
{
	object[] Pack();
	void Unpack( object[] list );
}
