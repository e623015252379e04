// Stand-in for the NGUI UI plug-in: UITiledSprite (a UISprite repeated over its area).
public class UITiledSprite : UISprite
{
}
