/*
 * Turns an ability entry of the battle log into answers the battle presentation can use. The
 * constructor reads the player, target card and ability template from the current log entry, and
 * keeps the next entry for buff details. The ability's raw type then drives three separate switch
 * tables. ToEventResult gives the result kind, GetTargetPlayer decides whether the user or the
 * opponent is affected, and IsAvoid marks the avoidable types. GetBufText combines the result
 * kind, the next entry's status index and the ability's buff values into the text ids for a buff.
 */
using UnityEngine;
using System.Collections.Generic;
using BattleLogInfoResult;
using System;
using BattleDefine;

/// <summary>
/// An ability event. Most getters work from the AbilityInfo built in the constructor, so nothing is
/// cached except that object and the two log references.
/// </summary>
public class BattleLogInfoAbility : IBattleLogInfo
{
	#region プロパティ

	/// 実行者プレイヤー
	public EBattlePlayer PlayerIdx{ get; private set; }

	/// アビリティID
	public int AbilityID{
		get{
			// A missing ability info gives 0 rather than an exception, so callers can read the id
			// without checking first.
			if( m_Info == null )
			{
				return 0;
			}	
			return m_Info.TemplateID;
		}
	}

	/// カードステータス
	public BattleLogCard CardStatus{
		get{
			// This is the card taken from the log's Card_Target when the object was built, and it
			// may be null if the log had none.
			return m_AbilityCard;
		}
	}

	/// エフェクトID1
	public int AbilityEffectID1{
		get{
			// The same null guard as AbilityID applies here and to the three effect-id getters
			// below, each returning 0 when there is no info.
			if( m_Info == null )
			{
				return 0;
			}	
			return m_Info.EffectId1;
		}
	}
	/// エフェクトID2
	public int AbilityEffectID2{
		get{
			if( m_Info == null )
			{
				return 0;
			}	
			return m_Info.EffectId2;
		}
	}

	/// アタックエフェクトID
	public int AbilityAtkEffID{
		get{
			if( m_Info == null )
			{
				return 0;
			}	
			return m_Info.AtkEffectId;
		}
	}

	/// ディフェンスエフェクトID
	public int AbilityDefEffID{
		get{
			if( m_Info == null )
			{
				return 0;
			}	
			return m_Info.DefEffectId;
		}
	}

	/// 対象プレイヤー
	public EBattlePlayer TargetPlayerIdx{
		get{
			// This is recomputed on every read from the ability type, so it follows PlayerIdx. If
			// the user is ePlayer1, a rival-targeting type gives ePlayer2.
			return GetTargetPlayer( AbilityType );
		}
	}

	/// Abillity情報
	public AbilityInfo AbilityInfo{
		get{
			return m_Info;
		}
	}

	/// Abillityタイプ
	public ZALDENEX.Net.ServerDefine AbilityType{
		get{
			// This casts the template's raw numeric Type straight to ServerDefine, so a number
			// with no named member falls to the default branches of the switch tables below.
			return (ZALDENEX.Net.ServerDefine)m_Info.Type;
		}
	} 
	#endregion

	#region プロパティのメソッド
	//-------------------------------------------------------
	/// <summary>
	/// バトルイベントの結果
	/// <returns>BattleLogInfoResultのEnum(バフ,攻撃,HP回復,即時回復)/</returns>
	/// </summary>
	public override BattleLogInfoResult.EType GetBattleEventResult()
	{
		// The result kind depends only on the ability type, so two abilities of the same type
		// always report the same result.
		return ToEventResult( AbilityType );
	}

	//-------------------------------------------------------
	/// <summary>
	/// 自分のプレイヤーIndex
	/// </summary>
	private EBattlePlayer GetSelfIndex()
	{
		// Kept as a method so the target table in GetTargetPlayer reads as self versus rival.
		return PlayerIdx;
	}

	//-------------------------------------------------------
	/// <summary>
	/// 相手のプレイヤーを参照する
	/// </summary>
	private EBattlePlayer GetRivalIndex()
	{
		// Any value other than ePlayer1, not just ePlayer2, gives ePlayer1 here.
		return ( PlayerIdx == EBattlePlayer.ePlayer1 )? EBattlePlayer.ePlayer2 : EBattlePlayer.ePlayer1;
	}

	//-------------------------------------------------------
	/// <summary>
	/// Bufテキストの取得
	/// </summary>
	public EBattleEnhanceTextId [] GetBufText()
	{
		// The returned array always has at least two entries, so callers can index [0] and [1]
		// without a length check.
		List<EBattleEnhanceTextId> result_list = new List<EBattleEnhanceTextId>();
		result_list.Add( EBattleEnhanceTextId.eNone );
		result_list.Add( EBattleEnhanceTextId.eNone );
		// For a non-buff ability this gives {eNone, eNone}.
		if( ! IsBuf() )
		{
			return result_list.ToArray();
		}

		// The placeholder entries are dropped so the real stat texts fill the list from the start.
		result_list.Clear();
		// Without a status index in the next log entry, every one of the four stats is checked.
		// Each non-zero buff value adds its text in the fixed order ATK, DEF, SPD, INT. For
		// example, non-zero Atk and Spd give {eATK, eSPD}. The next log must be non-null for any
		// buff ability, because it is read here.
		if( !m_nextLog.isStatusIndexed )
		{
			AddBufText( ref result_list,AbilityDefine.EStatus.eAtk , EBattleEnhanceTextId.eATK );
			AddBufText( ref result_list,AbilityDefine.EStatus.eDef , EBattleEnhanceTextId.eDEF );
			AddBufText( ref result_list,AbilityDefine.EStatus.eSpd , EBattleEnhanceTextId.eSPD );
			AddBufText( ref result_list,AbilityDefine.EStatus.eInt , EBattleEnhanceTextId.eINT );
		}
		else
		{
			// With a status index, only that one stat is checked, so at most one text is added. An
			// index outside 0 to 3 adds nothing, and the result becomes {eNone, eNone}.
			switch( m_nextLog.Status_Index )
			{
			case 0:
				AddBufText( ref result_list,AbilityDefine.EStatus.eAtk , EBattleEnhanceTextId.eATK );
				break;
			case 1:
				AddBufText( ref result_list,AbilityDefine.EStatus.eDef , EBattleEnhanceTextId.eDEF );
				break;
			case 2:
				AddBufText( ref result_list,AbilityDefine.EStatus.eSpd , EBattleEnhanceTextId.eSPD );
				break;
			case 3:
				AddBufText( ref result_list,AbilityDefine.EStatus.eInt , EBattleEnhanceTextId.eINT );
				break;
			}
			
		}
		// All four stats buffed collapse into a single eALL, which is then padded to {eALL,
		// eNone}. Only the unindexed branch can reach four entries.
		if( result_list.Count == 4 )
		{
			result_list.Clear();
			result_list.Add( EBattleEnhanceTextId.eALL );
		}
		// This only pads short lists up to two and never trims. Three buffed stats therefore give
		// a three-entry array, such as {eATK, eDEF, eINT}.
		for( int i = result_list.Count ; i < 2 ; ++i )
		{
			result_list.Add( EBattleEnhanceTextId.eNone );
		}

		return result_list.ToArray();
	}
	private void AddBufText( ref List<EBattleEnhanceTextId> list , AbilityDefine.EStatus state , EBattleEnhanceTextId text )
	{
		// Any non-zero value counts, so a negative change to a stat adds its text just as a
		// positive one does.
		if( 0 != this.AbilityInfo.GetBufStatus( state ) )
		{
			list.Add( text );
		}
	}

	//-------------------------------------------------------
	/// <summary>
	/// アビリティタイプか確認
	/// <param name="abiType">確認するアビリティタイプ</param>
	/// </summary>
	public bool IsAbilityType( ZALDENEX.Net.ServerDefine abiType )
	{
		// This compares with the type cast from the ability template, so it is true only for an
		// exact match.
		return ( abiType == AbilityType );
	}

	//-------------------------------------------------------
	/// <summary>
	/// バフ処理か
	/// </summary>
	public bool IsBuf()
	{
		// A buff is any type whose result is Status, SpecifyStatus or DamageWithStatus. A damage
		// result that also changes a status still counts, so GetBufText gives stat texts for it
		// too.
		if( ToEventResult( AbilityType ) == BattleLogInfoResult.EType.Status
		 || ToEventResult( AbilityType ) == BattleLogInfoResult.EType.SpecifyStatus
		 || ToEventResult( AbilityType ) == BattleLogInfoResult.EType.DamageWithStatus
		   )
		{
			return true;
		}
		return false;
	}

	//-------------------------------------------------------
	/// <summary>
	/// セーブ処理か
	/// </summary>
	public bool IsSave()
	{
		// PRESENT_SENDTYPE_TRADE_CANCEL is the only type that ToEventResult maps to Save, so this
		// agrees with that table.
		return IsAbilityType( ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TRADE_CANCEL );
	}
	#endregion // プロパティのメソッド
	
	/// <summary>
	/// nextLog is only stored here and is read later, by GetBufText. It is needed whenever the
	/// ability turns out to be a buff.
	/// </summary>
	public BattleLogInfoAbility( IBattleLogData log , IBattleLogData nextLog )
	: base( EBattleEvent.eAbility , log )
	{
		// The user of the ability is the log's player index, and every self or rival target is
		// worked out from it.
		this.PlayerIdx = log.Player_Index;
		this.m_AbilityCard  = log.Card_Target;
		m_nextLog = nextLog;
		// An AbilityInfo is always built from the log's template id, so every getter that depends
		// on the template reads from this object.
		m_Info = new AbilityInfo( log.Ability_TemplateId );
	}

	#region メソッド

	//-------------------------------------------------------
	/// <summary>
	/// ダンブダンプ
	/// </summary>
	public override void Dump()
	{
		// The trace is made of the header followed by one line for the player and one for the
		// result kind worked out by ToEventResult.
		string sTrace = GetLogHeader();
		sTrace += GetLogLine( "PlayerIdx:" + PlayerIdx.ToString() );
		sTrace += GetLogLine( "ResultType:" + GetBattleEventResult().ToString() );
	}

	//-------------------------------------------------------
	/// <summary>
	/// AbillityTypeを結果に
	/// <param name="abilityType">アビリティタイプ</param>
	/// </summary>
	private BattleLogInfoResult.EType ToEventResult( ZALDENEX.Net.ServerDefine abilityType )
	{
		// アビリティタイプを確認し、結果を選択する
		switch( abilityType )
		{
		//WCS_MASTERINDEX_STATUS_INI_BEGIN
		case ZALDENEX.Net.ServerDefine.PLAYER_INVALID_ID:                                            /* 0 */
			// This is one case per ServerDefine member, each returning a result kind. Several
			// members share a kind, such as the many Damage cases. Adding a new ability type means
			// adding a case here as well as in GetTargetPlayer and, if needed, IsAvoid.
			return BattleLogInfoResult.EType.Status;

		//WCS_GROUPINDEX_STATUS_INI_BEGIN
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_CONSTRAINT:                                    /* 1 */
			return BattleLogInfoResult.EType.Status;
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_DENIED:                                        /* 2 */
			return BattleLogInfoResult.EType.Status;
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_TRANSFER:                                      /* 3 */
			return BattleLogInfoResult.EType.Status;
		//WCS_GROUPINDEX_STATUS_INI_END

		//WCS_GROUPINDEX_ITEM_TYPED_INI_BEGIN
		case ZALDENEX.Net.ServerDefine.DLG_MAINTENANCE:                                              /* 4 */
			return BattleLogInfoResult.EType.Damage;
		case ZALDENEX.Net.ServerDefine.NODLG_BOOT:                                                   /* 5 */
			return BattleLogInfoResult.EType.Damage;
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_INT:                                            /* 6 */
			return BattleLogInfoResult.EType.Damage;
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_ABI:                                            /* 7 */
			return BattleLogInfoResult.EType.Healing;
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET:                                   /* 8 */
			return BattleLogInfoResult.EType.Drain;
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_ABILITY_RESET:                                      /* 9 */
			return BattleLogInfoResult.EType.Drain;
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EQUIP_LEVELUP_KIT:                                  /* 10 */
			return BattleLogInfoResult.EType.Damage;
		//WCS_GROUPINDEX_ITEM_TYPED_INI_END

		//WCS_GROUPINDEX_PRESENTTRADE_INI_BEGIN
		case ZALDENEX.Net.ServerDefine.MAX_CARD_ATTR:                                                /* 11 */
			return BattleLogInfoResult.EType.Death;
		case ZALDENEX.Net.ServerDefine.PRESENT_TYPE_EQUIP:                                           /* 12 */
			return BattleLogInfoResult.EType.Death;
		case ZALDENEX.Net.ServerDefine.PRESENT_TYPE_HUNTFEVER:                                       /* 13 */
			return BattleLogInfoResult.EType.Reraise;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TRADE_CANCEL:                                /* 14 */
			return BattleLogInfoResult.EType.Save;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TRADE_RESEND_CANCEL:                         /* 15 */
			return BattleLogInfoResult.EType.Avoid;
		//WCS_GROUPINDEX_PRESENTTRADE_INI_END

		//WCS_GROUPINDEX_PRESENTPROGRAM_INI_BEGIN
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MANAGEMENT:                                  /* 16 */
			return BattleLogInfoResult.EType.Damage;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN_QUEST_SINGLE:                       /* 17 */
			return BattleLogInfoResult.EType.Damage;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN_QUEST_TEAM:                         /* 18 */
			return BattleLogInfoResult.EType.Blink;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN:                                    /* 19 */
			return BattleLogInfoResult.EType.Death;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_FRIEND_GACHA:                                /* 20 */
			return BattleLogInfoResult.EType.MpSuck;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_FRIEND_HUNT:                                 /* 21 */
			return BattleLogInfoResult.EType.AttackOrDeath;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COMPENSATION:                                /* 22 */
			return BattleLogInfoResult.EType.Damage;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_RECIEVEINVITE:                               /* 23 */
			return BattleLogInfoResult.EType.QuickAvoid;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_LOGINCAMPAIGN:                               /* 24 */
			return BattleLogInfoResult.EType.Repeat;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TUTORIAL_COMPLETE:                           /* 25 */
			return BattleLogInfoResult.EType.Damage;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MEDAL:                                       /* 26 */
			return BattleLogInfoResult.EType.HealthSwap;
		//WCS_GROUPINDEX_PRESENTPROGRAM_INI_END

		//WCS_GROUPINDEX_PRESENTCOLOSSEUM_INI_BEGIN
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_NPC:                               /* 27 */
			return BattleLogInfoResult.EType.Status;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_2:           /* 28 */
			return BattleLogInfoResult.EType.Damage;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_1:           /* 29 */
			return BattleLogInfoResult.EType.Deform;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_3:           /* 30 */
			return BattleLogInfoResult.EType.Poison;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_1:                  /* 31 */
			return BattleLogInfoResult.EType.Healing;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_2:                  /* 32 */
			return BattleLogInfoResult.EType.SacrificeAttack;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_3:                  /* 33 */
			return BattleLogInfoResult.EType.SpecifyStatus;
		//WCS_GROUPINDEX_PRESENTCOLOSSEUM_INI_END

		//WCS_GROUPINDEX_PRESENTEVENT_INI_BEGIN
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COIN_BONUS_EVENT_ITEM:                       /* 34 */
			return BattleLogInfoResult.EType.DamageWithStatus;
		//WCS_GROUPINDEX_PRESENTEVENT_INI_END
		//WCS_GROUPINDEX_SHOUTEN_BATTLE_RESULT_INI_BEGIN
		//反撃
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_COUNTER:		/*35*/
			// From here on, the bare EType is the same BattleLogInfoResult.EType, found through
			// the using directive at the top.
			return EType.Pressure;
		//HP回復
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_HPMPSWAP:		/*36*/
			return EType.Tolerance;
		//MP回復(相手)
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_M_MEGAMAGICK:	/*37*/
			return EType.Healing;
		//弱体
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_ENEMY_DEFORM:	/*38*/
			return EType.Repeat;
		//毒
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_POISON_ATTACK:	/*39*/
			return EType.Repeat;
		//リジェネレート
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_REGENERATE:		/*40*/
			return EType.PreventAction;
		//HP自傷
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_HP_SACRIFICE:	/*41*/
			return EType.Predator;
		//ランダムバフ
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_RANDOM_BUF:	/*42*/
			return EType.Confuse;
		//WCS_GROUPINDEX_SHOUTEN_BATTLE_RESULT_INI_END
		default:
			// A type not listed here gives None. IsBuf is then false and GetBufText returns
			// {eNone, eNone}.
			return EType.None;
		}
	}

	//-------------------------------------------------------
	/// <summary>
	/// Avoid処理か確認
	/// </summary>
	public static bool IsAvoid( ZALDENEX.Net.ServerDefine abilityType )
	{
		// アビリティタイプを確認し、Avoidか判断する
		switch( abilityType )
		{
		//WCS_GROUPINDEX_ITEM_TYPED_INI_BEGIN
		case ZALDENEX.Net.ServerDefine.DLG_MAINTENANCE:                                              /* 4 */
			// IsAvoid is static and reads only its argument, so it can be asked about any type
			// without an instance. Its list is kept apart from ToEventResult. For example,
			// PRESENT_SENDTYPE_TRADE_RESEND_CANCEL gives the Avoid result there but false here, so
			// each list has to be edited on its own.
			return true;
		case ZALDENEX.Net.ServerDefine.NODLG_BOOT:                                                   /* 5 */
			return true;
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_INT:                                            /* 6 */
			return true;
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET:                                   /* 8 */
			return true;
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_ABILITY_RESET:                                      /* 9 */
			return true;
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EQUIP_LEVELUP_KIT:                                  /* 10 */
			return true;
		//WCS_GROUPINDEX_ITEM_TYPED_INI_END

		//WCS_GROUPINDEX_PRESENTTRADE_INI_BEGIN
		case ZALDENEX.Net.ServerDefine.MAX_CARD_ATTR:                                                /* 11 */
			return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_TYPE_EQUIP:                                           /* 12 */
			return true;
		//WCS_GROUPINDEX_PRESENTTRADE_INI_END

		//WCS_GROUPINDEX_PRESENTPROGRAM_INI_BEGIN
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MANAGEMENT:                                  /* 16 */
			return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN_QUEST_SINGLE:                       /* 17 */
			return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN:                                    /* 19 */
			return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_FRIEND_GACHA:                                /* 20 */
			return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_FRIEND_HUNT:                                 /* 21 */
			return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COMPENSATION:                                /* 22 */
			return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_LOGINCAMPAIGN:                               /* 24 */
			return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TUTORIAL_COMPLETE:                           /* 25 */
			return true;
		//WCS_GROUPINDEX_PRESENTPROGRAM_INI_END

		//WCS_GROUPINDEX_PRESENTCOLOSSEUM_INI_BEGIN
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_2:           /* 28 */
			return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_1:           /* 29 */
			return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_3:           /* 30 */
			return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_2:                  /* 32 */
			return true;
		//WCS_GROUPINDEX_PRESENTCOLOSSEUM_INI_END

		//WCS_GROUPINDEX_PRESENTEVENT_INI_BEGIN
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COIN_BONUS_EVENT_ITEM:                       /* 34 */
			return true;
		//WCS_GROUPINDEX_PRESENTEVENT_INI_END
		//WCS_GROUPINDEX_SHOUTEN_BATTLE_RESULT_INI_BEGIN
		//反撃
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_COUNTER:		/*35*/
			return true;
		//弱体
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_ENEMY_DEFORM:	/*38*/
			return true;
		//毒
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_POISON_ATTACK:	/*39*/
			return true;
		//HP自傷
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_HP_SACRIFICE:	/*41*/
			return true;
		//WCS_GROUPINDEX_SHOUTEN_BATTLE_RESULT_INI_END
		default:
			// Every type not listed, including all the Status and Healing types, gives false.
			return false;
		}
	}
	/// <summary>
	/// This maps each ability type to the player it affects, either the user (self) or the opponent
	/// (rival). It relies on PlayerIdx already being set by the constructor.
	/// </summary>
	private EBattlePlayer GetTargetPlayer( ZALDENEX.Net.ServerDefine abilityType )
	{
		switch( abilityType )
		{
		//WCS_MASTERINDEX_STATUS_INI_BEGIN
		case ZALDENEX.Net.ServerDefine.PLAYER_INVALID_ID:                                            /* 0 */
			// For example, with a user of ePlayer2, the self cases give ePlayer2 and the rival
			// cases give ePlayer1.
			return GetSelfIndex();

		//WCS_GROUPINDEX_STATUS_INI_BEGIN
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_CONSTRAINT:                                    /* 1 */
			return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_DENIED:                                        /* 2 */
			return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_TRANSFER:                                      /* 3 */
			return GetSelfIndex();
		//WCS_GROUPINDEX_STATUS_INI_END

		//WCS_GROUPINDEX_ITEM_TYPED_INI_BEGIN
		case ZALDENEX.Net.ServerDefine.DLG_MAINTENANCE:                                              /* 4 */
			return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.NODLG_BOOT:                                                   /* 5 */
			return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_INT:                                            /* 6 */
			return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_ABI:                                            /* 7 */
			return GetSelfIndex();
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET:                                   /* 8 */
			return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_ABILITY_RESET:                                      /* 9 */
			return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EQUIP_LEVELUP_KIT:                                  /* 10 */
			return GetRivalIndex();
		//WCS_GROUPINDEX_ITEM_TYPED_INI_END

		//WCS_GROUPINDEX_PRESENTTRADE_INI_BEGIN
		case ZALDENEX.Net.ServerDefine.MAX_CARD_ATTR:                                                /* 11 */
			return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_TYPE_EQUIP:                                           /* 12 */
			return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_TYPE_HUNTFEVER:                                       /* 13 */
			return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TRADE_CANCEL:                                /* 14 */
			return GetSelfIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TRADE_RESEND_CANCEL:                         /* 15 */
			return GetSelfIndex();
		//WCS_GROUPINDEX_PRESENTTRADE_INI_END

		//WCS_GROUPINDEX_PRESENTPROGRAM_INI_BEGIN
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MANAGEMENT:                                  /* 16 */
			return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN_QUEST_SINGLE:                       /* 17 */
			return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN_QUEST_TEAM:                         /* 18 */
			return GetSelfIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN:                                    /* 19 */
			return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_FRIEND_GACHA:                                /* 20 */
			return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_FRIEND_HUNT:                                 /* 21 */
			return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COMPENSATION:                                /* 22 */
			return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_RECIEVEINVITE:                               /* 23 */
			return GetSelfIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_LOGINCAMPAIGN:                               /* 24 */
			return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TUTORIAL_COMPLETE:                           /* 25 */
			return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MEDAL:                                       /* 26 */
			return GetRivalIndex();
		//WCS_GROUPINDEX_PRESENTPROGRAM_INI_END

		//WCS_GROUPINDEX_PRESENTCOLOSSEUM_INI_BEGIN
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_NPC:                               /* 27 */
			return GetSelfIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_2:           /* 28 */
			return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_1:           /* 29 */
			return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_3:           /* 30 */
			return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_1:                  /* 31 */
			return GetSelfIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_2:                  /* 32 */
			return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_3:                  /* 33 */
			return GetSelfIndex();
		//WCS_GROUPINDEX_PRESENTCOLOSSEUM_INI_END

		//WCS_GROUPINDEX_PRESENTEVENT_INI_BEGIN
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COIN_BONUS_EVENT_ITEM:                       /* 34 */
			return GetRivalIndex();
		//WCS_GROUPINDEX_PRESENTEVENT_INI_END
		//WCS_GROUPINDEX_SHOUTEN_BATTLE_RESULT_INI_BEGIN
		//反撃
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_COUNTER:		/*35*/
			return GetRivalIndex();
		//HP回復
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_HPMPSWAP:		/*36*/
			return GetSelfIndex();
		//MP回復(相手)
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_M_MEGAMAGICK:	/*37*/
			return GetSelfIndex();
		//弱体
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_ENEMY_DEFORM:	/*38*/
			return GetRivalIndex();
		//毒
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_POISON_ATTACK:	/*39*/
			return GetRivalIndex();
		//リジェネレート
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_REGENERATE:		/*40*/
			return GetRivalIndex();
		//HP自傷
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_HP_SACRIFICE:	/*41*/
			return GetRivalIndex();
		//ランダムバフ
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_RANDOM_BUF:	/*42*/
			return GetRivalIndex();
		//WCS_GROUPINDEX_SHOUTEN_BATTLE_RESULT_INI_END
		default:
			// An unlisted type targets the user rather than the opponent.
			return GetSelfIndex();
		}
	}
	#endregion

	#region メンバー変数
	/// <summary>
	/// The card the ability acts on, taken from the log's Card_Target at construction.
	/// </summary>
	private BattleLogCard m_AbilityCard=null;
	/// <summary>
	/// The ability template looked up from the log's template id. Its Type drives every switch
	/// table in this class.
	/// </summary>
	private AbilityInfo m_Info;
	/// <summary>
	/// The log entry after this one, kept only for its status index when buff texts are built.
	/// </summary>
	IBattleLogData m_nextLog;
	#endregion
}
