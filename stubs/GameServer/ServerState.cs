// Stand-in for the game's server: its in-memory state, readable by the tests.
using System.Collections.Generic;

namespace ZALDENEXServer
{
	/// <summary>
	/// Every account by account id, and the created players by player id. The server changes it under a lock on this
	/// object; a test reads it between frames.
	/// </summary>
	public class ServerState
	{
		private Dictionary<string, Account> m_accounts = new Dictionary<string, Account>();
		private Dictionary<int, Account> m_players = new Dictionary<int, Account>();
		private int m_lastPlayerId = 1000;

		/// <summary>While set, every API command answers ERR_MAINTENANCE.</summary>
		public bool IsMaintenance { get; set; }

		/// <summary>null for an account the server has not seen.</summary>
		public Account FindAccount( string accountId )
		{
			Account account;
			m_accounts.TryGetValue( accountId ?? string.Empty, out account );
			return account;
		}

		public Account FindPlayer( int playerId )
		{
			Account account;
			m_players.TryGetValue( playerId, out account );
			return account;
		}

		public List<Account> Players
		{
			get { return new List<Account>( m_players.Values ); }
		}

		public Account AddAccount( string accountId )
		{
			Account account = new Account( accountId );
			m_accounts[accountId] = account;
			return account;
		}

		/// <summary>Gives the account the next player id.</summary>
		public void AddPlayer( Account account )
		{
			account.PlayerId = ++m_lastPlayerId;
			m_players[account.PlayerId] = account;
		}
	}
}
