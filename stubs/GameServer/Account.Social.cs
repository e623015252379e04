// Stand-in for the game's server: a player's avatars, friends, mail, present extras and card collection, kept in memory.
using System.Collections.Generic;

namespace ZALDENEXServer
{
	public partial class Account
	{
		public class Avatar
		{
			public int TemplateId;
			public bool IsNew;
			public ulong RegisterDate;
		}

		/// <summary>The relation to another player: 1 this player asked, 2 the other asked this player, 3 friends (FriendInfo).</summary>
		public class Friend
		{
			public int State;
			public bool IsNew;
			public string Message = "";		// the request's message, Base64 of UTF-8
			public ulong RegisterDate;
			public ulong CompletionDate;
			public long CheerDay = -1;		// unix day this player last cheered the friend
		}

		/// <summary>A mail in this player's box: from (or to, for the sent copy) another player.</summary>
		public class Mail
		{
			public int PlayerId;
			public ulong RegisterDate;
			public string Title;			// Base64 of UTF-8, as sent
			public string Text;
			public bool IsNew = true;
		}

		/// <summary>What a present holds beyond RocPresentInfo's values: its sender, message and entries [type, template id, value].</summary>
		public class PresentExtra
		{
			public int FromPlayerId;
			public string Message = "";
			public List<int[]> Entries = new List<int[]>();
		}

		public List<Avatar> Icons;			// null until the avatars are first asked for
		public Dictionary<int, Friend> Friends = new Dictionary<int, Friend>();	// other player id: relation
		public int CheerPoint;
		public int CheerCount;				// cheers given today
		public long CheerCountDay = -1;
		public List<Mail> Mails = new List<Mail>();
		public int MailSentCount;			// mails sent on MailSentDay
		public long MailSentDay = -1;
		public Dictionary<int, PresentExtra> PresentExtras = new Dictionary<int, PresentExtra>();	// present index: extra
		public Dictionary<int, ulong> Collected = new Dictionary<int, ulong>();	// card template id: first owned
		public HashSet<int> CollectionBonus = new HashSet<int>();				// collection pages whose bonus was given

		public Friend FriendOf( int playerId )
		{
			Friend f;
			return Friends.TryGetValue( playerId, out f ) ? f : null;
		}
	}
}
