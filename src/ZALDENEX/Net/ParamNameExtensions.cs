namespace ZALDENEX.Net
{
	public static class ParamNameExtensions
	{
		/// <summary>
		/// Text tables (names ending _text or _name) are versioned as param_other, all other tables
		/// as param_game.
		/// </summary>
		public static VersionType GetVersionType( this ParamName name )
		{
			string text = name.ToString();
			if( text.EndsWith( "_text" ) || text.EndsWith( "_name" ) ) {
				return VersionType.param_other;
			}
			return VersionType.param_game;
		}
	}
}
