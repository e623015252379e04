// Stand-in for the NGUI UI plug-in: UISlicedSprite (a nine-sliced UISprite; same state as UISprite).
public class UISlicedSprite : UISprite
{
}
