// Stand-in for the PS Vita key input plug-in (PSP2CheckLayerIDType): how an object compares its layer with the current one.
namespace ZALDENEX.PSP2
{
	public enum PSP2CheckLayerIDType
	{
		/// <summary>Input only while the current layer equals the object's layer.</summary>
		EQUAL,
		/// <summary>Input while the current layer is at or below the object's layer.</summary>
		HI,
	}
}
