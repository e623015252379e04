/// <summary>
/// The in-game web pages UIWebView opens by name; UIWebView turns each into its URL.
/// </summary>
public class WebViewDefine
{
	public enum URL
	{
		Title_Campain,
		Title_Help,
		Title_Bonus,
		Colosseum_Rule,
		Colosseum_Reward,
		Ajito_Info,
		Campaign_Info,
		ZOMB_Invite,
	}
}
