// Stand-in for the game's server: the Home commands: NEWS_GET_LIST (the notices of data/Tm_news.json) and
// RECENT_GET_LIST (footprints: the players who joined last, newest first).
using System.Collections.Generic;

namespace ZALDENEXServer
{
	public partial class ApiHandler
	{
		private const int ROC_NEWS = 90;
		private const int ROC_NEWS_LIST = 91;
		private const int ROC_RECENT = 116;
		private const int ROC_RECENT_LIST = 117;
		private const int RECENT_TYPE_JOIN = 1;	// the player joined the game
		private const int RECENT_MAX = 10;

		partial void AddHomeCommands()
		{
			m_jobCommands["news_get_list"] = NewsGetList;
			m_jobCommands["recent_get_list"] = RecentGetList;
		}

		/// <summary>RocNewsList: each row of Tm_news (index, title, text, type, value0..2) and their count.</summary>
		private int NewsGetList( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			List<object> news = new List<object>();
			foreach( object[] row in m_data.Rows( "Tm_news" ) ) {
				news.Add( new object[] { ROC_NEWS, row[0], row[1], row[2], row[3], row[4], row[5], row[6] } );
			}
			objects.Add( new object[] { ROC_NEWS_LIST, news.ToArray(), news.Count } );
			return SUCCESS;
		}

		/// <summary>RocRecentList: the other players, the last joined first.</summary>
		private int RecentGetList( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			List<Account> others = m_state.Players.FindAll( p => p != a );
			others.Sort( ( x, y ) => y.CreateDate != x.CreateDate ? y.CreateDate.CompareTo( x.CreateDate ) : y.PlayerId.CompareTo( x.PlayerId ) );
			List<object> recents = new List<object>();
			for( int i = 0; i < others.Count && i < RECENT_MAX; i++ ) {
				recents.Add( new object[] { ROC_RECENT, others[i].PlayerId, others[i].Name ?? "", "", RECENT_TYPE_JOIN, 0, 0, 0, others[i].CreateDate, 0 } );
			}
			objects.Add( new object[] { ROC_RECENT_LIST, recents.ToArray() } );
			return SUCCESS;
		}
	}
}
