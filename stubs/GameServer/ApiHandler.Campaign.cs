// Stand-in for the game's server: the campaign (team event). The open campaign is the Tm_campaign row whose period holds
// now (open until its end, then a day of counting and a week of results); its quests are its Tm_campaign_quest rows. A
// player registers, joins one of the teams, starts quests (the first ask past the tutorial does all three), and the team's
// counts clear them; the team log lists the counts.
using System;
using System.Collections.Generic;

namespace ZALDENEXServer
{
	public partial class ApiHandler
	{
		private const int ROC_CAMPAIGN = 1, ROC_CAMPAIGN_ACTIVITY = 2, ROC_CAMPAIGN_ACTIVITY_LIST = 3, ROC_CAMPAIGN_QUEST = 4,
			ROC_CAMPAIGN_QUEST_LIST = 5, ROC_CAMPAIGN_TEAM = 6, ROC_CAMPAIGN_TEAM_MEMBER = 7;
		// CampaignDefine.EState, EType, EQuestState; QuestDefine.EType.
		private const int CAMPAIGN_OPEN = 0, CAMPAIGN_COLLECT = 1, CAMPAIGN_CLOSE = 2;
		private const int CAMPAIGN_TYPE_SINGLE = 0;
		private const int CQ_OPEN = 0, CQ_START = 1, CQ_CLEAR = 2, CQ_ARCHIVE = 3;
		private const int CQ_TYPE_HUNT = 0, CQ_TYPE_MISSION = 1;
		private const int PRESENT_SENDTYPE_CAMPAIGN_QUEST_SINGLE = 17, PRESENT_SENDTYPE_CAMPAIGN_QUEST_TEAM = 18;
		private const int CAMPAIGN_TEAMS = 4;			// one team a reward rank (CampaignDefine.ERank)
		private const int CAMPAIGN_ACTIVITY_MAX = 50;	// CampaignDefine.TEAM_LOGO_COUNT_MAX

		partial void AddCampaignCommands()
		{
			m_jobCommands["campaign_get"] = ( f, a, o, now ) => { CampaignTakeIn( a, now ); return CampaignReply( a, o, now, false ); };
			m_jobCommands["campaign_register"] = CampaignRegister;
			m_jobCommands["campaign_join"] = CampaignJoin;
			m_jobCommands["campaign_set_start_read"] = ( f, a, o, now ) => { a.CampaignStartRead = true; return CampaignReply( a, o, now, true ); };
			m_jobCommands["campaign_set_close_read"] = ( f, a, o, now ) => { a.CampaignCloseRead = true; return CampaignReply( a, o, now, true ); };
			m_jobCommands["campaign_get_activity_log"] = CampaignGetActivityLog;
			m_jobCommands["campaign_get_activity_list"] = CampaignGetActivityList;
			m_jobCommands["campaign_get_quest_list"] = CampaignGetQuestList;
			m_jobCommands["campaign_set_complete_read"] = ( f, a, o, now ) => { a.CampaignCompleteRead = true; return CampaignGetQuestList( f, a, o, now ); };
			m_jobCommands["campaign_get_team"] = CampaignGetTeam;
			m_jobCommands["campaign_get_mission_info"] = CampaignGetMissionInfo;
			m_jobCommands["campaign_set_quest_read"] = ( f, a, o, now ) => CampaignQuestChange( f, a, o, now, -1, -1 );
			m_jobCommands["campaign_start_quest"] = ( f, a, o, now ) => CampaignQuestChange( f, a, o, now, CQ_OPEN, CQ_START );
			m_jobCommands["campaign_suspend_quest"] = ( f, a, o, now ) => CampaignQuestChange( f, a, o, now, CQ_START, CQ_OPEN );
			m_jobCommands["campaign_gain_quest_reward"] = CampaignGainQuestReward;
		}

		/// <summary>The campaign whose period (with its counting day and result week) holds now, null for none.</summary>
		private object[] OpenCampaign( ulong now )
		{
			return Array.Find( m_data.Rows( "Tm_campaign" ), r => Convert.ToUInt64( ( (object[])r )[2] ) <= now
				&& now <= Convert.ToUInt64( ( (object[])r )[3] ) + 8 * DAY ) as object[];
		}

		private static int CampaignState( object[] campaign, ulong now )
		{
			ulong end = Convert.ToUInt64( campaign[3] );
			return ( now <= end ) ? CAMPAIGN_OPEN : ( now <= end + DAY ) ? CAMPAIGN_COLLECT : CAMPAIGN_CLOSE;
		}

		/// <summary>The open campaign the player registered in (and, if team, joined a team of), else null.</summary>
		private object[] PlayerCampaign( Account a, ulong now, bool team )
		{
			object[] c = OpenCampaign( now );
			if( c == null || a.CampaignId != Convert.ToInt32( c[0] ) || ( team && a.CampaignTeam == 0 && Convert.ToInt32( c[1] ) != CAMPAIGN_TYPE_SINGLE ) ) {
				return null;
			}
			return c;
		}

		/// <summary>RocCampaign of the open campaign; none while no campaign runs (a read flag then fails).</summary>
		private int CampaignReply( Account a, List<object> objects, ulong now, bool mustExist )
		{
			object[] c = OpenCampaign( now );
			if( c == null ) {
				return mustExist ? FAILURE : SUCCESS;
			}
			bool entered = a.CampaignId == Convert.ToInt32( c[0] );
			objects.Add( new object[] { ROC_CAMPAIGN, c[0], CampaignState( c, now ), entered ? 1 : 0, entered ? a.CampaignTeam : 0,
				a.CampaignStartRead ? 1 : 0, a.CampaignCloseRead ? 1 : 0, c[2], c[3] } );
			return SUCCESS;
		}

		/// <summary>Takes part in the open campaign (no team yet); the read flags start anew.</summary>
		private int CampaignRegister( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			object[] c = OpenCampaign( now );
			if( c == null || CampaignState( c, now ) != CAMPAIGN_OPEN || a.CampaignId == Convert.ToInt32( c[0] ) ) {
				return FAILURE;
			}
			a.CampaignId = Convert.ToInt32( c[0] );
			a.CampaignTeam = 0;
			a.CampaignStartRead = a.CampaignCloseRead = a.CampaignCompleteRead = false;
			a.CampaignQuests.Clear();
			a.CampaignActivities.Clear();
			return CampaignReply( a, objects, now, true );
		}

		/// <summary>
		/// No screen of the client sends REGISTER, JOIN or START_QUEST: past the tutorial, the first ask for the open campaign
		/// takes the player in, into the team of the stand-in's other players, with the first quest of each type started. The
		/// other players (settings "otherPlayerCampaign": name, the quest they started, their count so far) take part with the
		/// first player taken in.
		/// </summary>
		private void CampaignTakeIn( Account a, ulong now )
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			if( a.TutorialCount < m_data.Settings.GetProperty( "tutorialEnd" ).GetInt32() || CampaignRegister( form, a, new List<object>(), now ) != SUCCESS ) {
				return;
			}
			List<System.Text.Json.JsonElement> rows = new List<System.Text.Json.JsonElement>( m_data.Settings.GetProperty( "otherPlayerCampaign" ).EnumerateArray() );
			List<Account> others = rows.ConvertAll( r => m_state.FindAccount( "other-" + r[0].GetString() ) );
			Account inTeam = others.Find( o => o.CampaignId == a.CampaignId );
			form["team_index"] = ( inTeam != null ) ? inTeam.CampaignTeam.ToString() : "0";
			CampaignJoin( form, a, new List<object>(), now );
			for( int i = 0; i < others.Count; i++ ) {
				if( others[i].CampaignId != a.CampaignId ) {
					CampaignRegister( form, others[i], new List<object>(), now );
					others[i].CampaignTeam = a.CampaignTeam;
					CampaignQuestOf( others[i], rows[i][1].GetInt32() ).State = CQ_START;
					AddCampaignCount( others[i], rows[i][1].GetInt32(), rows[i][2].GetInt32(), now );
				}
			}
			foreach( object[] row in m_data.Rows( "Tm_campaign_quest" ) ) {
				if( Convert.ToInt32( row[1] ) == a.CampaignId && RunningQuest( a, Convert.ToInt32( row[2] ) ) == null ) {
					CampaignQuestOf( a, Convert.ToInt32( row[0] ) ).State = CQ_START;
				}
			}
		}

		/// <summary>Joins team team_index (1..CAMPAIGN_TEAMS), or with 0 the team with the fewest members, once.</summary>
		private int CampaignJoin( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			object[] c = PlayerCampaign( a, now, false );
			int team = IntField( form, "team_index" );
			if( team < 0 || team > CAMPAIGN_TEAMS ) {
				return ERR_PLAYER_BADREQUEST;
			}
			if( c == null || CampaignState( c, now ) != CAMPAIGN_OPEN || Convert.ToInt32( c[1] ) == CAMPAIGN_TYPE_SINGLE || a.CampaignTeam != 0 ) {
				return FAILURE;
			}
			if( team == 0 ) {
				team = 1;
				for( int t = 2; t <= CAMPAIGN_TEAMS; t++ ) {
					if( TeamOf( a.CampaignId, t ).Count < TeamOf( a.CampaignId, team ).Count ) {
						team = t;
					}
				}
			}
			a.CampaignTeam = team;
			return CampaignReply( a, objects, now, true );
		}

		/// <summary>The players of a team; team 0 is no team.</summary>
		private List<Account> TeamOf( int campaignId, int team )
		{
			return m_state.Players.FindAll( p => team != 0 && p.CampaignId == campaignId && p.CampaignTeam == team );
		}

		/// <summary>Those who count together with the player: its team, or the player alone.</summary>
		private List<Account> Mates( Account a )
		{
			return ( a.CampaignTeam == 0 ) ? new List<Account> { a } : TeamOf( a.CampaignId, a.CampaignTeam );
		}

		private object[] CampaignQuestRow( int campaignId, int questId )
		{
			return Array.Find( m_data.Rows( "Tm_campaign_quest" ), r => Convert.ToInt32( ( (object[])r )[0] ) == questId
				&& Convert.ToInt32( ( (object[])r )[1] ) == campaignId ) as object[];
		}

		private static Account.CampaignQuest CampaignQuestOf( Account a, int questId )
		{
			Account.CampaignQuest q;
			if( !a.CampaignQuests.TryGetValue( questId, out q ) ) {
				q = a.CampaignQuests[questId] = new Account.CampaignQuest { QuestId = questId, State = CQ_OPEN };
			}
			return q;
		}

		/// <summary>A quest's counters in RocCampaignQuest order (hunt zombie ... mission enemy): only zombie and mission event count.</summary>
		private static object[] CampaignCounts( int hunt, int mission )
		{
			return new object[] { hunt, 0, 0, 0, 0, 0, 0, 0, mission, 0 };
		}

		private object[] RocCampaignQuest( Account a, object[] campaign, int questId )
		{
			Account.CampaignQuest q = CampaignQuestOf( a, questId );
			int hunt = 0, mission = 0, started = 0;
			foreach( Account m in Mates( a ) ) {
				Account.CampaignQuest mq = CampaignQuestOf( m, questId );
				hunt += mq.HuntCount;
				mission += mq.MissionCount;
				started += ( mq.State != CQ_OPEN ) ? 1 : 0;
			}
			List<object> r = new List<object> { ROC_CAMPAIGN_QUEST, questId, q.State, q.IsNew ? 1 : 0, started };
			r.AddRange( CampaignCounts( hunt, mission ) );
			r.AddRange( CampaignCounts( q.HuntCount, q.MissionCount ) );
			r.Add( campaign[2] );
			r.Add( campaign[3] );
			return r.ToArray();
		}

		/// <summary>Every quest of the campaign, a cleared one's rewards handed over first (no client screen sends GAIN_QUEST_REWARD);
		/// complete once all are cleared.</summary>
		private int CampaignGetQuestList( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			object[] c = PlayerCampaign( a, now, false );
			if( c == null ) {
				return FAILURE;
			}
			List<object> quests = new List<object>();
			bool complete = true;
			foreach( object[] row in m_data.Rows( "Tm_campaign_quest" ) ) {
				if( Convert.ToInt32( row[1] ) == a.CampaignId ) {
					if( CampaignQuestOf( a, Convert.ToInt32( row[0] ) ).State == CQ_CLEAR ) {
						GainQuestReward( a, Convert.ToInt32( row[0] ), objects, now );
					}
					quests.Add( RocCampaignQuest( a, c, Convert.ToInt32( row[0] ) ) );
					complete &= CampaignQuestOf( a, Convert.ToInt32( row[0] ) ).State >= CQ_CLEAR;
				}
			}
			objects.Add( new object[] { ROC_CAMPAIGN_QUEST_LIST, quests.ToArray(), ( complete && quests.Count > 0 ) ? 1 : 0, a.CampaignCompleteRead ? 1 : 0 } );
			return SUCCESS;
		}

		/// <summary>
		/// A quest (campaign_quest_id) from state from to state to, or (from -1) only read; a quest starts while the campaign is
		/// open and no other of its type runs.
		/// </summary>
		private int CampaignQuestChange( Dictionary<string, string> form, Account a, List<object> objects, ulong now, int from, int to )
		{
			object[] c = PlayerCampaign( a, now, true );
			object[] row = ( c == null ) ? null : CampaignQuestRow( a.CampaignId, IntField( form, "campaign_quest_id" ) );
			if( row == null ) {
				return ERR_PLAYER_BADREQUEST;
			}
			Account.CampaignQuest q = CampaignQuestOf( a, Convert.ToInt32( row[0] ) );
			if( from < 0 ) {
				q.IsNew = false;
			} else {
				if( q.State != from || ( to == CQ_START && ( CampaignState( c, now ) != CAMPAIGN_OPEN || RunningQuest( a, Convert.ToInt32( row[2] ) ) != null ) ) ) {
					return FAILURE;
				}
				q.State = to;
			}
			objects.Add( RocCampaignQuest( a, c, q.QuestId ) );
			return SUCCESS;
		}

		/// <summary>The player's started quest of the type (QuestDefine.EType), null for none.</summary>
		private object[] RunningQuest( Account a, int type )
		{
			foreach( Account.CampaignQuest q in a.CampaignQuests.Values ) {
				object[] row = CampaignQuestRow( a.CampaignId, q.QuestId );
				if( q.State == CQ_START && row != null && Convert.ToInt32( row[2] ) == type ) {
					return row;
				}
			}
			return null;
		}

		/// <summary>
		/// Adds count to the player's started quest (a hunt's zombies or a mission's events), logs it for the team and, once
		/// the team (or the single player) reaches the quest's number, clears it for every mate that started it.
		/// HUNT_END and the campaign missions call it with the quest they were played for.
		/// </summary>
		public void AddCampaignCount( Account a, int questId, int count, ulong now )
		{
			object[] c = PlayerCampaign( a, now, true );
			object[] row = ( c == null ) ? null : CampaignQuestRow( a.CampaignId, questId );
			Account.CampaignQuest q = ( row == null ) ? null : CampaignQuestOf( a, questId );
			if( q == null || q.State != CQ_START || count <= 0 || CampaignState( c, now ) != CAMPAIGN_OPEN ) {
				return;
			}
			bool hunt = Convert.ToInt32( row[2] ) == CQ_TYPE_HUNT;
			q.HuntCount += hunt ? count : 0;
			q.MissionCount += hunt ? 0 : count;
			a.CampaignActivities.Add( new Account.CampaignActivity { QuestId = questId, Date = now, HuntAdd = hunt ? count : 0,
				MissionAdd = hunt ? 0 : count, HuntCount = q.HuntCount, MissionCount = q.MissionCount } );
			if( QuestSum( Mates( a ), questId ) < Convert.ToInt32( row[3] ) ) {
				return;
			}
			foreach( Account m in Mates( a ) ) {
				if( CampaignQuestOf( m, questId ).State == CQ_START ) {
					CampaignQuestOf( m, questId ).State = CQ_CLEAR;
				}
			}
			a.CampaignActivities.Add( new Account.CampaignActivity { QuestId = questId, Date = now, IsClear = true, HuntCount = q.HuntCount, MissionCount = q.MissionCount } );
		}

		/// <summary>The team's log, oldest first.</summary>
		private List<object> TeamLog( Account a )
		{
			List<KeyValuePair<Account, Account.CampaignActivity>> log = new List<KeyValuePair<Account, Account.CampaignActivity>>();
			foreach( Account m in Mates( a ) ) {
				foreach( Account.CampaignActivity act in m.CampaignActivities ) {
					log.Add( new KeyValuePair<Account, Account.CampaignActivity>( m, act ) );
				}
			}
			log.Sort( ( x, y ) => x.Value.Date.CompareTo( y.Value.Date ) );
			List<object> rocs = new List<object>();
			foreach( KeyValuePair<Account, Account.CampaignActivity> e in log ) {
				Account.CampaignActivity act = e.Value;
				List<object> r = new List<object> { ROC_CAMPAIGN_ACTIVITY, e.Key.PlayerId, ToBase64( e.Key.Name ), "", act.QuestId, e.Key.CampaignTeam,
					act.IsClear ? 1 : 0, act.Date };
				r.AddRange( CampaignCounts( act.HuntAdd, act.MissionAdd ) );
				r.AddRange( CampaignCounts( act.HuntCount, act.MissionCount ) );
				r.Add( 0 );
				rocs.Add( r.ToArray() );
			}
			return rocs;
		}

		/// <summary>count log lines from line find on, with the log's total.</summary>
		private int CampaignGetActivityLog( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			int find = IntField( form, "find" ), count = IntField( form, "count" );
			if( PlayerCampaign( a, now, true ) == null || find < 0 || count < 0 ) {
				return ERR_PLAYER_BADREQUEST;
			}
			List<object> log = TeamLog( a );
			find = Math.Min( find, log.Count );
			objects.Add( new object[] { ROC_CAMPAIGN_ACTIVITY_LIST, log.Count, log.GetRange( find, Math.Min( count, log.Count - find ) ).ToArray() } );
			return SUCCESS;
		}

		/// <summary>The team's latest activities.</summary>
		private int CampaignGetActivityList( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			if( PlayerCampaign( a, now, true ) == null ) {
				return FAILURE;
			}
			List<object> log = TeamLog( a );
			int skip = Math.Max( 0, log.Count - CAMPAIGN_ACTIVITY_MAX );
			objects.Add( new object[] { ROC_CAMPAIGN_ACTIVITY_LIST, log.Count - skip, log.GetRange( skip, log.Count - skip ).ToArray() } );
			return SUCCESS;
		}

		/// <summary>The mates and their counts for the quest campaign_quest_id.</summary>
		private int CampaignGetTeam( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			int questId = IntField( form, "campaign_quest_id" );
			if( PlayerCampaign( a, now, true ) == null || CampaignQuestRow( a.CampaignId, questId ) == null ) {
				return ERR_PLAYER_BADREQUEST;
			}
			List<object> members = new List<object>();
			foreach( Account m in Mates( a ) ) {
				Account.CampaignQuest q = CampaignQuestOf( m, questId );
				List<object> r = new List<object> { ROC_CAMPAIGN_TEAM_MEMBER, m.PlayerId, ToBase64( m.Name ), m.Icon, "", m.Level };
				r.AddRange( CampaignCounts( q.HuntCount, q.MissionCount ) );
				r.Add( 0 );
				members.Add( r.ToArray() );
			}
			objects.Add( new object[] { ROC_CAMPAIGN_TEAM, questId, a.CampaignTeam, members.ToArray() } );
			return SUCCESS;
		}

		/// <summary>The started mission quest, if any.</summary>
		private int CampaignGetMissionInfo( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			object[] c = PlayerCampaign( a, now, true );
			object[] row = ( c == null ) ? null : RunningQuest( a, CQ_TYPE_MISSION );
			if( c == null ) {
				return FAILURE;
			}
			if( row != null ) {
				objects.Add( RocCampaignQuest( a, c, Convert.ToInt32( row[0] ) ) );
			}
			return SUCCESS;
		}

		/// <summary>A cleared quest's rewards (GainQuestReward), asked for by the quest's id.</summary>
		private int CampaignGainQuestReward( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			object[] c = PlayerCampaign( a, now, true );
			int questId = IntField( form, "campaign_quest_id" );
			if( c == null || CampaignQuestRow( a.CampaignId, questId ) == null || CampaignQuestOf( a, questId ).State != CQ_CLEAR ) {
				return FAILURE;
			}
			GainQuestReward( a, questId, objects, now );
			objects.Add( RocCampaignQuest( a, c, questId ) );
			return SUCCESS;
		}

		/// <summary>
		/// A cleared quest's rewards to the present box (one present a row, holding it): a single campaign's rank A rows, else
		/// the rows of the team's rank (the number of teams with a higher count for the quest); the quest is archived.
		/// </summary>
		private void GainQuestReward( Account a, int questId, List<object> objects, ulong now )
		{
			int rank = 0;
			for( int t = 1; t <= CAMPAIGN_TEAMS && a.CampaignTeam != 0; t++ ) {
				rank += ( QuestSum( TeamOf( a.CampaignId, t ), questId ) > QuestSum( Mates( a ), questId ) ) ? 1 : 0;
			}
			int sendType = ( a.CampaignTeam == 0 ) ? PRESENT_SENDTYPE_CAMPAIGN_QUEST_SINGLE : PRESENT_SENDTYPE_CAMPAIGN_QUEST_TEAM;
			foreach( object[] r in m_data.Rows( "Tm_campaign_quest_team_reward" ) ) {
				if( Convert.ToInt32( r[1] ) == questId && Convert.ToInt32( r[2] ) == rank ) {
					objects.Add( AddPresentWith( a, sendType, now, 0, "", new int[] { Convert.ToInt32( r[3] ), Convert.ToInt32( r[4] ), Convert.ToInt32( r[5] ) } ) );
				}
			}
			CampaignQuestOf( a, questId ).State = CQ_ARCHIVE;
		}

		/// <summary>
		/// A cleared mission counts its events done (the rooms entered) for the player's started mission quest, which comes
		/// back with its state (the client sends no CAMPAIGN_MISSION_*); MISSION_PROCESS calls it when the mission clears.
		/// </summary>
		public void AddCampaignMission( Account a, int events, List<object> objects, ulong now )
		{
			object[] c = PlayerCampaign( a, now, true );
			object[] row = ( c == null ) ? null : RunningQuest( a, CQ_TYPE_MISSION );
			if( row != null ) {
				AddCampaignCount( a, Convert.ToInt32( row[0] ), events, now );
				objects.Add( RocCampaignQuest( a, c, Convert.ToInt32( row[0] ) ) );
			}
		}

		/// <summary>The players' counts for the quest.</summary>
		private static int QuestSum( List<Account> players, int questId )
		{
			int sum = 0;
			foreach( Account m in players ) {
				sum += CampaignQuestOf( m, questId ).HuntCount + CampaignQuestOf( m, questId ).MissionCount;
			}
			return sum;
		}
	}
}
