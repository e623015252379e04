// Stand-in for the game's server: quests (the bar), missions (dungeon floors) and the medicine. Quests come from Tm_quest;
// a mission's floors from Tm_mission (floor count, steps a floor) and its rooms from Tm_mission_event_room (a room sits
// on the hex of its position; the last hex of every floor but the last holds the stairs) and its branches and squares from
// Tm_mission_event_junction.
using System;
using System.Collections.Generic;

namespace ZALDENEXServer
{
	public partial class ApiHandler
	{
		private const int ROC_MISSION = 75;
		private const int ROC_MISSION_HEX = 83;
		private const int ROC_MISSION_HEXINFO = 84;
		private const int ROC_MISSION_LIST = 85;
		private const int ROC_MISSION_ROOM = 86;
		private const int ROC_MISSION_STEP = 87;
		private const int ROC_MISSION_VALUE = 88;
		private const int ROC_QUEST = 113;
		private const int ROC_QUEST_GAIN_BONUS = 114;

		// QuestDefine.EState, EType, EReward; EventData.EventType; ServerDefineMission.MISSION_EVENT_TYPE.
		private const int QUEST_OCCUR = 1, QUEST_CHECK = 2, QUEST_EXEC = 3, QUEST_CLEAR = 4, QUEST_COMPLETE = 5;
		private const int QUEST_TYPE_MISSION = 1;
		private const int REWARD_ITEM = 2, REWARD_MONEY = 3, REWARD_COIN = 8;
		private const int HEX_NONE = 0, HEX_ROOM = 1, HEX_BRANCH = 4, HEX_BRANCH_START = 6, HEX_STAIRS = 7;
		private const int ROOM_EVENT_CLEAR = 1, ROOM_EVENT_CAMP = 2;
		private const int ROOM_WON = 2;		// RocMissionRoom.State of a room whose battle was won
		private const int ESCAPE_HP = 5;	// HP a lost battle costs (MEventDoorBattle's reward on coming back)
		private const int ITEM_TYPE_MEDICINE = 0;
		private const int HEX_BATTLE = 2, HEX_TREASURE = 3, HEX_RUBBLE = 8, HEX_BOMB = 9, HEX_HOLE = 10, HEX_SHORTCUT = 12, HEX_FOOD = 13;
		private const int RUBBLE_COLOSSEUM = 5, RUBBLE_ITEM = 4, RUBBLE_HUNT = 7, RUBBLE_GP = 9, RUBBLE_COIN = 10;	// MissionDefine.ERubbleReward
		private const int BOMB_GP = 10;		// MEventDefine.REWARD_BOMB_GOLD
		private const ulong HEALING_TIME_HP = 180;	// LevelDefine.HEALING_TIME_HP: seconds a point of HP takes to come back

		partial void AddMissionCommands()
		{
			m_jobCommands["quest_read"] = QuestRead;
			m_jobCommands["quest_start"] = QuestStart;
			m_jobCommands["quest_giveup"] = QuestGiveup;
			m_jobCommands["quest_gain_bonus"] = QuestGainBonus;
			m_jobCommands["mission_get_lastinfo"] = MissionGetLastinfo;
			m_jobCommands["mission_enter"] = MissionEnter;
			m_jobCommands["mission_step"] = MissionStep;
			m_jobCommands["mission_process"] = MissionProcess;
			m_jobCommands["item_use"] = ItemUse;
		}

		/// <summary>The Tm_quest row of the id, null for none.</summary>
		private object[] QuestRow( int id )
		{
			return Array.Find( m_data.Rows( "Tm_quest" ), r => Convert.ToInt32( ( (object[])r )[0] ) == id ) as object[];
		}

		/// <summary>The player's quests, each quest whose occur level (column 11) the player has reached occurring once.</summary>
		public object[] RocQuestListOf( Account a )
		{
			foreach( object[] row in m_data.Rows( "Tm_quest" ) ) {
				int id = Convert.ToInt32( row[0] );
				if( !a.Quests.ContainsKey( id ) && Convert.ToInt32( row[11] ) <= a.Level ) {
					a.Quests[id] = new Account.Quest { TemplateId = id, State = QUEST_OCCUR };
				}
			}
			List<object> quests = new List<object>();
			foreach( Account.Quest q in a.Quests.Values ) {
				quests.Add( RocQuest( a, q ) );
			}
			return new object[] { ROC_QUEST_LIST, quests.ToArray(), new object[0] };
		}

		private object[] RocQuest( Account a, Account.Quest q )
		{
			object[] mission = ( a.CurrentMission != null && a.CurrentMission.QuestId == q.TemplateId ) ? new object[] { RocMission( a ) } : new object[0];
			object[] roc = new object[28];
			for( int i = 0; i < roc.Length; i++ ) {
				roc[i] = 0;
			}
			roc[0] = ROC_QUEST; roc[1] = q.TemplateId; roc[2] = q.StartDate; roc[4] = q.State;
			roc[6] = new object[0]; roc[7] = mission; roc[8] = q.ClearCount;
			return roc;
		}

		/// <summary>Marks the quest read (an occurred quest becomes checked); answers with the quest list.</summary>
		private int QuestRead( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			object[] list = RocQuestListOf( a );
			Account.Quest q;
			if( a.Quests.TryGetValue( IntField( form, "quest_template_id" ), out q ) && q.State == QUEST_OCCUR ) {
				q.State = QUEST_CHECK;
				list = RocQuestListOf( a );
			}
			objects.Add( list );
			return SUCCESS;
		}

		/// <summary>
		/// Takes a quest that has occurred (or a completed one that can restart, column 6) while no other quest of its type is
		/// taken; a mission quest starts at the first hex of floor 0.
		/// </summary>
		private int QuestStart( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			RocQuestListOf( a );
			Account.Quest q;
			object[] row = QuestRow( IntField( form, "quest_template_id" ) );
			if( row == null || !a.Quests.TryGetValue( Convert.ToInt32( row[0] ), out q ) ) {
				return ERR_PLAYER_BADREQUEST;
			}
			bool startable = q.State == QUEST_OCCUR || q.State == QUEST_CHECK || ( q.State == QUEST_COMPLETE && Convert.ToInt32( row[6] ) != 0 );
			foreach( Account.Quest other in a.Quests.Values ) {
				if( other.State == QUEST_EXEC && Convert.ToInt32( QuestRow( other.TemplateId )[3] ) == Convert.ToInt32( row[3] ) ) {
					startable = false;
				}
			}
			if( !startable ) {
				return FAILURE;
			}
			q.State = QUEST_EXEC;
			q.StartDate = now;
			if( Convert.ToInt32( row[3] ) == QUEST_TYPE_MISSION ) {
				a.CurrentMission = new Account.Mission { QuestId = q.TemplateId, ScenarioId = Convert.ToInt32( row[1] ) };
			}
			objects.Add( RocQuestListOf( a ) );
			return SUCCESS;
		}

		/// <summary>Gives up a taken quest that may be given up (column 7); it goes back to checked and its mission ends.</summary>
		private int QuestGiveup( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			Account.Quest q;
			object[] row = QuestRow( IntField( form, "quest_template_id" ) );
			if( row == null || !a.Quests.TryGetValue( Convert.ToInt32( row[0] ), out q ) || q.State != QUEST_EXEC || Convert.ToInt32( row[7] ) == 0 ) {
				return FAILURE;
			}
			q.State = QUEST_CHECK;
			if( a.CurrentMission != null && a.CurrentMission.QuestId == q.TemplateId ) {
				a.CurrentMission = null;
			}
			objects.Add( RocQuestListOf( a ) );
			return SUCCESS;
		}

		/// <summary>
		/// The reward of a cleared quest (the first clear's reward_0_*, a later clear's reward_1_*, and the matching EXP):
		/// GP, coins or items straight to the player, answered with the items held; the quest is complete.
		/// </summary>
		private int QuestGainBonus( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			Account.Quest q;
			object[] row = QuestRow( IntField( form, "quest_template_id" ) );
			if( row == null || !a.Quests.TryGetValue( Convert.ToInt32( row[0] ), out q ) || q.State != QUEST_CLEAR ) {
				return FAILURE;
			}
			int set = ( q.ClearCount == 0 ) ? 0 : 1;
			List<object> bonus = new List<object>();
			for( int i = 0; i < 2; i++ ) {
				int col = 19 + set * 7 + i * 3;
				int type = Convert.ToInt32( row[col] ), id = Convert.ToInt32( row[col + 1] ), value = Convert.ToInt32( row[col + 2] );
				if( type == REWARD_MONEY ) {
					a.Gp += value;
				} else if( type == REWARD_COIN ) {
					a.Coin += value;
				} else if( type == REWARD_ITEM ) {
					AddItem( a, id, value );
				} else {
					continue;
				}
				bonus.Add( new object[] { ROC_PRESENT_INFO, 0, now, now, 1, 0, 0, "", "", "", type, id, value, 0, new object[0], 0 } );	// Value0..2: type, template, value
			}
			int oldExp = a.Exp, oldLevel = a.Level;
			GainExp( a, Convert.ToInt32( row[33 + set] ) );
			q.State = QUEST_COMPLETE;
			q.ClearCount++;
			objects.Add( new object[] { ROC_QUEST_GAIN_BONUS, bonus.ToArray(), new object[0], -1, new object[] { RocQuest( a, q ) },
				oldExp, a.Exp, oldLevel, a.Level, new object[0] } );
			objects.Add( RocQuestListOf( a ) );
			objects.Add( RocItemListOf( a ) );
			objects.Add( PlayerSync( a ) );
			return SUCCESS;
		}

		private int MissionGetLastinfo( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			objects.Add( new object[] { ROC_MISSION_LIST, ( a.CurrentMission != null ) ? new object[] { RocMission( a ) } : new object[0] } );
			return SUCCESS;
		}

		/// <summary>Enters the mission of the taken quest: where the player stands.</summary>
		private int MissionEnter( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			if( !InMission( a, form ) ) {
				return FAILURE;
			}
			AddMissionPlace( a, objects );
			return SUCCESS;
		}

		/// <summary>One step: costs the mission's move HP and gives its move EXP; stairs lead to the next floor.</summary>
		private int MissionStep( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			if( !InMission( a, form ) ) {
				return FAILURE;
			}
			Account.Mission m = a.CurrentMission;
			object[] tm = MissionRow( m.ScenarioId );
			int floors = Convert.ToInt32( tm[9] ), steps = Convert.ToInt32( tm[10] ), hp = Convert.ToInt32( tm[1] ), exp = Convert.ToInt32( tm[2] );
			int from = HexEvent( a, m.Floor, m.Hex );
			bool stairs = from == HEX_STAIRS;
			if( a.Hp < hp || ( !stairs && m.Hex + 1 >= steps ) || ( stairs && m.Floor + 1 >= floors ) ) {
				return FAILURE;
			}
			int oldHp = a.Hp, oldExp = a.Exp, oldLevel = a.Level;
			a.Hp -= hp;
			GainExp( a, exp );
			if( stairs ) {
				m.Floor++;
				m.Hex = 0;
			} else {
				m.FromBranch = ( from == HEX_BRANCH || from == HEX_BRANCH_START ) ? m.Hex : -1;
				m.Hex++;
			}
			objects.Add( new object[] { ROC_MISSION_STEP, oldHp, a.Hp, a.HpDate, a.MaxHp, a.MaxHp, oldExp, a.Exp, oldLevel, a.Level,
				a.MaxCard, a.MaxCard, a.MaxFriend, a.MaxFriend, new object[0], new object[0], new object[0], new object[0], new object[0],
				new object[0], new object[0], exp, 0 } );
			objects.Add( PlayerSync( a ) );
			return SUCCESS;
		}

		/// <summary>
		/// Settles the hex: with is_room the player enters its room (once); a clear room (event type CLEAR whose event is
		/// one of the mission's clear events) clears the quest; a camp (event type CAMP) refills HP to the maximum. A room with an enemy group is fought for (BattleRoom).
		/// With is_room on a square, the square is settled (SquareEvent).
		/// </summary>
		private int MissionProcess( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			if( !InMission( a, form ) ) {
				return FAILURE;
			}
			Account.Mission m = a.CurrentMission;
			if( m.FromBranch >= 0 && IntField( form, "is_room" ) == 0 ) {
				// The step left a branch: a wrong side leads back to the branch (or the floor's start).
				int key = m.Floor * 1000 + m.FromBranch;
				if( IntField( form, "select" ) != BranchAnswer( m, key ) ) {
					int misses;
					m.Misses.TryGetValue( key, out misses );
					m.Misses[key] = misses + 1;
					m.Hex = ( HexEvent( a, m.Floor, m.FromBranch ) == HEX_BRANCH_START ) ? 0 : m.FromBranch;
				}
				m.FromBranch = -1;
			}
			if( IntField( form, "is_room" ) != 0 && Square( m, m.Floor, m.Hex ) != null ) {
				if( !SquareEvent( a, m, objects ) ) {
					return FAILURE;
				}
				AddMissionPlace( a, objects );
				objects.Add( PlayerSync( a ) );
				return SUCCESS;
			}
			if( IntField( form, "is_room" ) != 0 ) {
				object[] room = RoomRow( m.ScenarioId, m.Floor, m.Hex );
				int key = m.Floor * 1000 + ( ( room != null ) ? Convert.ToInt32( room[2] ) : 0 );
				if( room != null && Convert.ToInt32( room[7] ) != 0 ) {
					if( !BattleRoom( a, m, key, Convert.ToInt32( room[7] ), objects ) ) {
						return FAILURE;
					}
					AddMissionPlace( a, objects );
					objects.Add( PlayerSync( a ) );
					return SUCCESS;
				}
				if( room == null || m.RoomsDone.Contains( key ) ) {
					return FAILURE;
				}
				m.RoomsDone.Add( key );
				if( Convert.ToInt32( room[5] ) == ROOM_EVENT_CAMP ) {
					a.Hp = Math.Max( a.Hp, a.MaxHp );
					objects.Add( PlayerSync( a ) );
				}
				object[] tm = MissionRow( m.ScenarioId );
				for( int col = 11; col <= 25 && Convert.ToInt32( room[5] ) == ROOM_EVENT_CLEAR; col += 2 ) {	// clear_event_id_0..7
					if( Convert.ToInt32( room[6] ) != 0 && Convert.ToInt32( tm[col] ) == Convert.ToInt32( room[6] ) ) {
						a.Quests[m.QuestId].State = QUEST_CLEAR;
						objects.Add( RocQuestListOf( a ) );
						AddCampaignMission( a, m.RoomsDone.Count, objects, now );
						break;
					}
				}
			}
			AddMissionPlace( a, objects );
			return SUCCESS;
		}

		/// <summary>
		/// A battle room not yet won: the arena deck fights the enemy group's cards (Tm_mission_enemy_card) as in the colosseum,
		/// answered as RocColosseumBattle for the battle scene's replay; a win gives the group's GP and EXP and the room counts
		/// as won. The first request after a lost battle is the player leaving it: it costs ESCAPE_HP instead.
		/// </summary>
		private bool BattleRoom( Account a, Account.Mission m, int key, int enemy, List<object> objects )
		{
			if( m.RoomsWon.Contains( key ) ) {
				return false;
			}
			if( m.LostRoom == key ) {
				m.LostRoom = -1;
				a.Hp = Math.Max( 0, a.Hp - ESCAPE_HP );
				return true;
			}
			List<Fighter> mine = new List<Fighter>();
			foreach( int card in a.Decks[1] ) {
				Account.Card owned = a.Cards.Find( x => x.Index == card );
				if( owned != null ) {
					mine.Add( OwnFighter( a, owned ) );
				}
			}
			List<object[]> rows = new List<object[]>();
			foreach( object[] r in m_data.Rows( "Tm_mission_enemy_card" ) ) {
				if( Convert.ToInt32( r[0] ) == enemy ) {
					rows.Add( r );
				}
			}
			object[] tm = Array.Find( m_data.Rows( "Tm_mission_enemy" ), r => Convert.ToInt32( ( (object[])r )[0] ) == enemy ) as object[];
			if( mine.Count == 0 || rows.Count == 0 || tm == null ) {
				return false;
			}
			rows.Sort( ( x, y ) => Convert.ToInt32( x[1] ).CompareTo( Convert.ToInt32( y[1] ) ) );
			List<object> log = new List<object>();
			bool win = Fight( new List<Fighter>[] { mine, rows.ConvertAll( r => MakeFighter( Convert.ToInt32( r[2] ), Convert.ToInt32( r[4] ) ) ) }, log );
			if( !m.RoomsDone.Contains( key ) ) {
				m.RoomsDone.Add( key );
			}
			if( win ) {
				m.RoomsWon.Add( key );
				a.Gp += Convert.ToInt32( tm[5] );
				GainExp( a, Convert.ToInt32( tm[3] ) );
			} else {
				m.LostRoom = key;
			}
			objects.Add( new object[] { ROC_COLOSSEUM_BATTLE, 0, 0, 0, 0, 0, 0, 0, 0UL, win ? 1 : 2,
				rows.ConvertAll( r => (object)new object[] { ROC_COLOSSEUM_RIVAL_CARD, r[2], r[3], r[4], 0, 0, 0, 0, 0, 0, r[11], r[12], r[13], 0, 0 } ).ToArray(),
				new object[0], new object[0], a.ColosseumWin, a.ColosseumLose, log.ToArray() } );
			return true;
		}

		/// <summary>The Tm_mission_event_junction row of a square (an event on the path: neither room, branch nor stairs) the player stands on, else null.</summary>
		private object[] Square( Account.Mission m, int floor, int hex )
		{
			object[] row = Array.Find( m_data.Rows( "Tm_mission_event_junction" ), r => Convert.ToInt32( ( (object[])r )[0] ) == m.ScenarioId
				&& Convert.ToInt32( ( (object[])r )[1] ) == floor && Convert.ToInt32( ( (object[])r )[2] ) == hex ) as object[];
			int ev = ( row != null && RoomRow( m.ScenarioId, floor, hex ) == null ) ? Convert.ToInt32( row[3] ) : HEX_NONE;
			return ( ev == HEX_BATTLE || ev == HEX_TREASURE || ev >= HEX_RUBBLE ) ? row : null;
		}

		/// <summary>
		/// Settles the square once: an enemy (the floor's Tm_mission_event_battle row) is fought as a battle room; a chest gives
		/// its Tm_mission_event_treasure rewards and EXP; rubble its reward (MEventDefine.ENormalRubbleReward by index); a bomb
		/// REWARD_BOMB_GOLD; a hole the item of its value; food its value of HP; a shortcut leads to the hex of its value. What
		/// changed is answered as RocMissionValue (type as MissionDefine.ERubbleReward, 0 for HP or the hex, new, old).
		/// </summary>
		private bool SquareEvent( Account a, Account.Mission m, List<object> objects )
		{
			int key = m.Floor * 1000 + m.Hex;
			if( m.SquaresDone.Contains( key ) ) {
				return false;
			}
			object[] row = Square( m, m.Floor, m.Hex );
			int ev = Convert.ToInt32( row[3] ), value = Convert.ToInt32( row[4] );
			object[] floor = Array.Find( m_data.Rows( "Tm_mission_floor" ), r => Convert.ToInt32( ( (object[])r )[0] ) == m.ScenarioId
				&& Convert.ToInt32( ( (object[])r )[1] ) <= m.Floor && m.Floor <= Convert.ToInt32( ( (object[])r )[2] ) ) as object[];
			if( ev == HEX_BATTLE ) {
				object[] battle = Array.Find( m_data.Rows( "Tm_mission_event_battle" ), r => Convert.ToInt32( ( (object[])r )[0] ) == Convert.ToInt32( floor[3] )
					&& Convert.ToInt32( ( (object[])r )[1] ) == value ) as object[];
				if( battle == null || !BattleRoom( a, m, 100000 + key, Convert.ToInt32( battle[2] ), objects ) ) {
					return false;
				}
			} else if( ev == HEX_TREASURE ) {
				object[] chest = Array.Find( m_data.Rows( "Tm_mission_event_treasure" ), r => Convert.ToInt32( ( (object[])r )[0] ) == Convert.ToInt32( floor[4] )
					&& Convert.ToInt32( ( (object[])r )[1] ) == value ) as object[];
				if( chest == null ) {
					return false;
				}
				for( int col = 3; col < 15; col += 3 ) {
					int type = Convert.ToInt32( chest[col] ), count = Convert.ToInt32( chest[col + 2] );
					Gain( a, type == REWARD_MONEY ? RUBBLE_GP : type == REWARD_COIN ? RUBBLE_COIN : type == REWARD_ITEM ? RUBBLE_ITEM : 0, Convert.ToInt32( chest[col + 1] ), count, objects );
				}
				GainExp( a, Convert.ToInt32( chest[2] ) );
			} else if( ev == HEX_RUBBLE ) {
				int[][] rewards = { new[] { RUBBLE_COLOSSEUM, 1 }, new[] { RUBBLE_HUNT, 1 }, new[] { RUBBLE_GP, 5 }, new[] { RUBBLE_GP, 50 }, new[] { RUBBLE_GP, 100 } };
				int[] reward = rewards[Math.Min( value >> 8, rewards.Length - 1 )];
				Gain( a, reward[0], 0, reward[1], objects );
			} else if( ev == HEX_BOMB ) {
				Gain( a, RUBBLE_GP, 0, BOMB_GP, objects );
			} else if( ev == HEX_HOLE ) {
				Gain( a, RUBBLE_ITEM, value, 1, objects );
			} else if( ev == HEX_FOOD ) {
				int old = a.Hp;
				a.Hp = Math.Min( a.MaxHp, a.Hp + value );
				objects.Add( new object[] { ROC_MISSION_VALUE, 0, a.Hp, old } );
			} else if( ev == HEX_SHORTCUT && value > m.Hex ) {
				objects.Add( new object[] { ROC_MISSION_VALUE, 0, value, m.Hex } );
				m.Hex = value;
			}
			m.SquaresDone.Add( key );
			return true;
		}

		/// <summary>Gives a reward of a MissionDefine.ERubbleReward type (an item of the template), answered as RocMissionValue.</summary>
		private void Gain( Account a, int type, int templateId, int count, List<object> objects )
		{
			Account.Item item = a.Items.Find( i => i.TemplateId == templateId );
			int old = ( type == RUBBLE_GP ) ? a.Gp : ( type == RUBBLE_COIN ) ? a.Coin : ( type == RUBBLE_COLOSSEUM ) ? a.ColosseumTicket : ( type == RUBBLE_HUNT ) ? a.NormalTicket
				: ( type == RUBBLE_ITEM && item != null ) ? item.Count : 0;
			if( type == RUBBLE_GP ) {
				a.Gp += count;
			} else if( type == RUBBLE_COIN ) {
				a.Coin += count;
			} else if( type == RUBBLE_COLOSSEUM ) {
				a.ColosseumTicket += count;
			} else if( type == RUBBLE_HUNT ) {
				a.NormalTicket += count;
			} else if( type == RUBBLE_ITEM ) {
				AddItem( a, templateId, count );
			} else {
				return;
			}
			objects.Add( new object[] { ROC_MISSION_VALUE, type, old + count, old } );
		}

		/// <summary>Uses medicine: each restores its Tm_item value of HP, up to the maximum.</summary>
		private int ItemUse( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			Account.Item item = a.Items.Find( i => i.Index == IntField( form, "item_index" ) );
			int count = IntField( form, "use_num" );
			object[] tm = ( item != null ) ? Array.Find( m_data.Rows( "Tm_item" ), r => Convert.ToInt32( ( (object[])r )[0] ) == item.TemplateId ) as object[] : null;
			if( tm == null || Convert.ToInt32( tm[1] ) != ITEM_TYPE_MEDICINE || count <= 0 || item.Count < count || a.Hp >= a.MaxHp ) {
				return FAILURE;
			}
			item.Count -= count;
			a.Hp = Math.Min( a.MaxHp, a.Hp + Convert.ToInt32( tm[2] ) * count );
			objects.Add( RocItemListOf( a ) );
			objects.Add( PlayerSync( a ) );
			return SUCCESS;
		}

		private object[] RocItemListOf( Account a )
		{
			List<object> items = new List<object>();
			foreach( Account.Item i in a.Items ) {
				items.Add( new object[] { ROC_ITEM, i.TemplateId, i.Index, i.Count, 0 } );
			}
			return new object[] { ROC_ITEM_LIST, items.ToArray() };
		}

		private bool InMission( Account a, Dictionary<string, string> form )
		{
			return a.CurrentMission != null && a.CurrentMission.QuestId == IntField( form, "quest_template_id" )
				&& a.Quests[a.CurrentMission.QuestId].State == QUEST_EXEC;
		}

		private void AddMissionPlace( Account a, List<object> objects )
		{
			Account.Mission m = a.CurrentMission;
			int steps = Convert.ToInt32( MissionRow( m.ScenarioId )[10] );
			objects.Add( RocMission( a ) );
			objects.Add( new object[] { ROC_MISSION_HEXINFO, new object[] { RocMissionHex( a, m.Floor, m.Hex ) },
				( m.Hex + 1 < steps ) ? new object[] { RocMissionHex( a, m.Floor, m.Hex + 1 ) } : new object[0] } );
		}

		private object[] RocMission( Account a )
		{
			Account.Mission m = a.CurrentMission;
			return new object[] { ROC_MISSION, m.ScenarioId, m.QuestId, m.Floor, m.Hex, a.Quests[m.QuestId].ClearCount, a.Quests[m.QuestId].State,
				0, 0, 0, 0, 0, 0, 0, 0 };
		}

		private object[] RocMissionHex( Account a, int floor, int hex )
		{
			object[] room = RoomRow( a.CurrentMission.ScenarioId, floor, hex );
			object[] rooms = new object[0];
			if( room != null ) {
				int index = Convert.ToInt32( room[2] );
				int count = a.CurrentMission.RoomsDone.Contains( floor * 1000 + index ) ? 1 : 0;
				int state = a.CurrentMission.RoomsWon.Contains( floor * 1000 + index ) ? ROOM_WON : count;
				rooms = new object[] { new object[] { ROC_MISSION_ROOM, index, count, state, new object[0], new object[0] } };
			}
			int ev = HexEvent( a, floor, hex ), misses = 0, value = 0;
			if( ev == HEX_BRANCH || ev == HEX_BRANCH_START ) {
				a.CurrentMission.Misses.TryGetValue( floor * 1000 + hex, out misses );
				value = BranchAnswer( a.CurrentMission, floor * 1000 + hex );
			} else if( Square( a.CurrentMission, floor, hex ) != null ) {
				// a square: its value, and the count 1 once it is settled
				misses = a.CurrentMission.SquaresDone.Contains( floor * 1000 + hex ) ? 1 : 0;
				value = Convert.ToInt32( Square( a.CurrentMission, floor, hex )[4] );
			}
			return new object[] { ROC_MISSION_HEX, hex, ev, misses, value, rooms };
		}

		/// <summary>The right side of a branch (0 left, 1 right), drawn when the branch is first seen.</summary>
		private static int BranchAnswer( Account.Mission m, int key )
		{
			if( !m.Answers.ContainsKey( key ) ) {
				m.Answers[key] = s_random.Next( 2 );
			}
			return m.Answers[key];
		}

		private int HexEvent( Account a, int floor, int hex )
		{
			object[] tm = MissionRow( a.CurrentMission.ScenarioId );
			if( RoomRow( a.CurrentMission.ScenarioId, floor, hex ) != null ) {
				return HEX_ROOM;
			}
			object[] junction = Array.Find( m_data.Rows( "Tm_mission_event_junction" ), r => Convert.ToInt32( ( (object[])r )[0] ) == a.CurrentMission.ScenarioId
				&& Convert.ToInt32( ( (object[])r )[1] ) == floor && Convert.ToInt32( ( (object[])r )[2] ) == hex ) as object[];
			if( junction != null ) {
				return Convert.ToInt32( junction[3] );
			}
			return ( hex + 1 == Convert.ToInt32( tm[10] ) && floor + 1 < Convert.ToInt32( tm[9] ) ) ? HEX_STAIRS : HEX_NONE;
		}

		private object[] MissionRow( int scenario )
		{
			return Array.Find( m_data.Rows( "Tm_mission" ), r => Convert.ToInt32( ( (object[])r )[0] ) == scenario ) as object[];
		}

		/// <summary>The Tm_mission_event_room row on the hex (column 3 its position), null for none.</summary>
		private object[] RoomRow( int scenario, int floor, int hex )
		{
			return Array.Find( m_data.Rows( "Tm_mission_event_room" ), r => Convert.ToInt32( ( (object[])r )[0] ) == scenario
				&& Convert.ToInt32( ( (object[])r )[1] ) == floor && Convert.ToInt32( ( (object[])r )[3] ) == hex ) as object[];
		}

		/// <summary>
		/// EXP raises the level while Tm_player_levelup's total EXP (column 2) of the next level is reached; each level adds its
		/// friend and card limits (columns 3, 4).
		/// </summary>
		private void GainExp( Account a, int exp )
		{
			a.Exp += exp;
			foreach( object[] row in m_data.Rows( "Tm_player_levelup" ) ) {
				if( Convert.ToInt32( row[0] ) == a.Level + 1 && a.Exp >= Convert.ToInt32( row[2] ) ) {
					a.Level++;
					a.MaxFriend += Convert.ToInt32( row[3] );
					a.MaxCard += Convert.ToInt32( row[4] );
				}
			}
		}

		/// <summary>
		/// HP over time as the client counts it (RocPlayerSync.ActionPointWithRecovery): 1 each HEALING_TIME_HP since HpDate, up
		/// to the maximum; HpDate moves on by the whole steps counted, and stays at the present while HP is full.
		/// </summary>
		private static void HealHp( Account a, ulong now )
		{
			if( a.Hp >= a.MaxHp || now < a.HpDate ) {
				a.HpDate = now;
				return;
			}
			ulong steps = ( now - a.HpDate ) / HEALING_TIME_HP;
			a.Hp = (int)Math.Min( a.MaxHp, a.Hp + (long)steps );
			a.HpDate += steps * HEALING_TIME_HP;
		}

		private void AddItem( Account a, int templateId, int count )
		{
			Account.Item item = a.Items.Find( i => i.TemplateId == templateId );
			if( item == null ) {
				item = new Account.Item { Index = a.NextIndex++, TemplateId = templateId };
				a.Items.Add( item );
			}
			item.Count += count;
		}
	}
}
