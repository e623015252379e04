/// <summary>
/// レイヤーで操作を制御できるもの
/// </summary>
public interface IPSP2LayerControllable
{
	/// <summary>
	/// Layer this object answers to for input.
	/// </summary>
	int GetLayerID();
	bool IsValid();
}
