// Stand-in for the game's server: its state, kept in a file so that a later start finds its accounts; readable by the tests.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace ZALDENEXServer
{
	/// <summary>
	/// Every account by account id, and the created players by player id. The server changes it under a lock on this
	/// object and saves it after each command; a test reads it between frames.
	/// </summary>
	public class ServerState
	{
		private static readonly JsonSerializerOptions JSON_OPTIONS = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

		// The state file: every account with all its public fields, and the last player id given.
		private class Saved
		{
			public int LastPlayerId;
			public List<Account> Accounts;
		}

		private Dictionary<string, Account> m_accounts = new Dictionary<string, Account>();
		private Dictionary<int, Account> m_players = new Dictionary<int, Account>();
		private int m_lastPlayerId = 1000;
		private string m_path;

		/// <summary>The state saved in the file, or a new one while there is none; Save writes it there.</summary>
		public static ServerState Load( string path )
		{
			ServerState state = new ServerState();
			state.m_path = path;
			if( File.Exists( path ) ) {
				Saved saved = JsonSerializer.Deserialize<Saved>( File.ReadAllText( path ), JSON_OPTIONS );
				state.m_lastPlayerId = saved.LastPlayerId;
				foreach( Account account in saved.Accounts ) {
					state.m_accounts[account.AccountId] = account;
					if( account.IsCreated ) {
						state.m_players[account.PlayerId] = account;
					}
				}
			}
			return state;
		}

		public void Save()
		{
			Directory.CreateDirectory( Path.GetDirectoryName( m_path ) );
			File.WriteAllText( m_path, JsonSerializer.Serialize( new Saved { LastPlayerId = m_lastPlayerId, Accounts = new List<Account>( m_accounts.Values ) }, JSON_OPTIONS ) );
		}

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

		/// <summary>Gives the account the next player id and its own search id.</summary>
		public void AddPlayer( Account account )
		{
			account.PlayerId = ++m_lastPlayerId;
			account.SearchId = ZALDENEX.Net.RocPlayerSync.PlayerIDToSearchID( account.PlayerId );	// the id the client shows (the invite code)
			m_players[account.PlayerId] = account;
		}
	}
}
