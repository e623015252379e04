// Stand-in for the NGUI UI plug-in: UIFilledSprite (a UISprite drawn up to its fillAmount).
public class UIFilledSprite : UISprite
{
}
