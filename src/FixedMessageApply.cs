/// <summary>
/// Marks the label of a fixed system message inside a device-contents window; the phone build
/// shows no such message, so nothing reads it.
/// </summary>
public class FixedMessageApply : UnityEngine.MonoBehaviour
{
}
