/// <summary>
/// Base of the windows that show device-specific contents (the fixed system messages a console
/// requires); this build has only the placeholder UITRCFixedMessageWnd.
/// </summary>
public class IUIAcDeviceContents : MCView
{
}
