/*
 * Holds a player's campaign state as received from the server and turns it into display data.
 * PlayerCampaignInfo keeps the campaign, quest-list and team records and rebuilds its quest and
 * team-member lists from them through its UpdateFrom overloads. Activity responses are routed into
 * CampaignActivity. Plain activity entries are reduced to one per quest ID, keeping the lowest
 * Prio. Log requests run in two steps: the first response only records a total count, and a second
 * request fetches a slice sized from that count. CampaignActivityInfo wraps one server activity
 * record, classifies it into EMsg by checking its counters in a fixed order, and formats colored,
 * localized text from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZALDENEX;
using ZALDENEX.Net;

//===================================
// リアルタイム期間イベントのアクティビティデータ
//===================================
public class CampaignActivity
{
	/// <summary>
	/// Activity entries reduced to one per quest ID. CreateActivityInfo rebuilds this list on every
	/// non-log response.
	/// </summary>
	private List<CampaignActivityInfo>		m_InfoList	= null;
	/// <summary>
	/// Log entries from the second log request, kept in response order. The first, count-only
	/// response leaves this list empty.
	/// </summary>
	private List<CampaignActivityInfo>		m_LogList	= null;
	
	// サーバから取得した終了ログの総数
	private int								m_TotalLogCnt	= 0;
	
	//-------------------------------------
	// コンストラクタ
	//-------------------------------------
	public CampaignActivity()
	{
	}
	
	//-------------------------------------
	// 初期化
	//-------------------------------------
	public void Init()
	{
		// Both lists stay null until Init runs. Most members index them directly, so Init must
		// precede any other call. Dispose sets them back to null.
		m_InfoList = new List<CampaignActivityInfo>();
		m_LogList = new List<CampaignActivityInfo>();
	}
	
	//-------------------------------------
	// 後処理
	//-------------------------------------
	public void Dispose()
	{
		// Each list is null-checked, so Dispose can run twice, or before Init, without throwing.
		if(m_LogList != null)
		{
			m_LogList.Clear();
			m_LogList = null;
		}
		if(m_InfoList != null)
		{
			m_InfoList.Clear();
			m_InfoList = null;
		}
	}
	
	//-------------------------------------
	// 対象を取得
	//-------------------------------------
	public CampaignActivityInfo GetInfo(int idx)
	{
		// An idx at or beyond Count yields null rather than an exception.
		if(idx < m_InfoList.Count)
		{
			return m_InfoList[idx];
		}
		return null;
	}
	
	//-------------------------------------
	// 対象を取得
	//-------------------------------------
	public CampaignActivityInfo GetLog(int idx)
	{
		if(idx < m_LogList.Count)
		{
			return m_LogList[idx];
		}
		return null;
	}
	
	//-------------------------------------
	// 全てのログメッセージをくれる
	//-------------------------------------
	public string GetAllLog()
	{
		string res = string.Empty;
		
		// Each entry adds its color tag, date, a newline, its message and a trailing newline. An
		// empty log returns string.Empty, and one entry gives text ending in "\n".
		foreach(CampaignActivityInfo info in m_LogList)
		{
			res			+= info.Log;
			res			+= "\n";
		}
		
		return res;
	}
	
	//-------------------------------------
	// ログ数を返す
	//-------------------------------------
	public int GetLogCnt()
	{
		return m_LogList.Count;
	}
	
	//-------------------------------------
	// クリア
	//-------------------------------------
	public void Clear()
	{
		// Empties only the activity list. The log list and m_TotalLogCnt are left as they are.
		m_InfoList.Clear();
	}
	
	//-------------------------------------
	// 情報を要求
	//-------------------------------------
	public void RequestLog(Action<bool> didEnd)
	{
		// 取得総数を破棄
		m_TotalLogCnt = 0;
		
		// 通信中はロックをかける
		View_NowLoading.SharedInstance.IsVisibleLock = true;
		
		// マップログ取得１回目はソートを外して取得する
		ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignGetActivityLogFirst( (success) =>
		{
			if(success)
			{
				// 取得総数をもとに再取得
				if(m_TotalLogCnt != 0)
				{
					// 取得数
					int find	= Mathf.Clamp(m_TotalLogCnt - CampaignDefine.TEAM_LOGO_COUNT_MAX, 0, int.MaxValue);
					// Requests the last block of at most TEAM_LOGO_COUNT_MAX entries. With a total
					// of 30 and a maximum of 20, find = 10 and count = 20. With a total of 5, find
					// clamps to 0 and count is 5.
					int count	= Mathf.Clamp(m_TotalLogCnt - find, 0, CampaignDefine.TEAM_LOGO_COUNT_MAX);
				
					// 残りを取得
					ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignGetActivityLog(find, count, (success2) =>
					{
						// Every path ends in RequestLogEnd. That releases the loading lock set
						// before the first request, whatever the outcome.
						RequestLogEnd(didEnd, success2);
					});
				}
				else
				{
					// A zero total means CreateActivityLog stored nothing to fetch. It has already
					// cleared the log list, so the caller sees an empty log and success.
					RequestLogEnd(didEnd, true);
				}
			}
			else
			{
				// A failed first request skips the second one. The failure is passed on to didEnd.
				RequestLogEnd(didEnd, false);
			}
		});
	}
	
	//-------------------------------------
	// リクエスト終了後処理
	//-------------------------------------
	private void RequestLogEnd(Action<bool> didEnd, bool success)
	{
		// 通信終了のでロックを解く
		View_NowLoading.SharedInstance.IsVisibleLock = false;
		
		// didEnd may be null. The lock is released before the callback either way.
		if(didEnd != null)
		{
			didEnd(success);
		}
	}
	
	//-------------------------------------
	// サーバーから取得したデータから構築
	//-------------------------------------
	public void UpdateFrom(bool log, RocCampaignActivityList rocCampaignActivityList)
	{
		// log true builds the log list. Otherwise the deduplicated activity list is rebuilt.
		if(log)
		{
			CreateActivityLog(rocCampaignActivityList);
		}
		else
		{
			CreateActivityInfo(rocCampaignActivityList);
		}
	}
	
	//-------------------------------------
	// アクティビティを構築
	//-------------------------------------
	private void CreateActivityInfo(RocCampaignActivityList rocCampaignActivityList)
	{
		// The list is rebuilt from scratch, so entries from an earlier response never survive.
		m_InfoList.Clear();
		
		List<CampaignActivityInfo> infoWithOverlap = new List<CampaignActivityInfo>();
		
		foreach(RocCampaignActivity roc in rocCampaignActivityList.CampaignActivityList)
		{
			infoWithOverlap.Add(new CampaignActivityInfo(roc));
		}
		
		Dictionary<int, CampaignActivityInfo> infoNonOverlap = new Dictionary<int, CampaignActivityInfo>();
		
		foreach(CampaignActivityInfo info in infoWithOverlap)
		{
			// データ取得要求パラメータの関係でクエストIDが被ることがある
			// 被った場合はクエストIDに対して処理の優先度が高い方のみ採用する
			if(infoNonOverlap.ContainsKey(info.QuestID))
			{
				// A lower Prio wins, meaning the EMsg declared earlier. For example, a quest-clear
				// entry (e01, 0) replaces a gimmick-hunt entry (e03, 2) for the same quest ID. On
				// equal priority the first entry seen is kept.
				if(info.Prio < infoNonOverlap[info.QuestID].Prio)
				{
					infoNonOverlap[info.QuestID] = info;
				}
			}
			else
			{
				infoNonOverlap.Add(info.QuestID, info);
			}
		}
		
		// Output order is the enumeration order of Dictionary.Values. The framework does not
		// guarantee that this matches server order.
		foreach(CampaignActivityInfo info in infoNonOverlap.Values)
		{
			m_InfoList.Add(info);
		}
	}
	
	//-------------------------------------
	// ログをクリア
	//-------------------------------------
	private void ClearLog()
	{
		m_LogList.Clear();
	}
	
	//-------------------------------------
	// アクティビティログを構築
	//-------------------------------------
	private void CreateActivityLog(RocCampaignActivityList rocCampaignActivityList)
	{
		// The log list is cleared on every log response, including the first, count-only one.
		ClearLog();
		
		// m_TotalLogCnt is 0 right after RequestLog resets it. That response only stores the total
		// and discards its entries. The next response, with the total already set, fills the list.
		if(m_TotalLogCnt == 0)
		{
			// 総数をメンバ変数に記憶
			m_TotalLogCnt = rocCampaignActivityList.TotalActivityCount;
		}
		else
		{
			foreach(RocCampaignActivity roc in rocCampaignActivityList.CampaignActivityList)
			{
				// Entries are appended in the order the response lists them.
				m_LogList.Add(new CampaignActivityInfo(roc));
			}
		}
	}
}

//===================================
// アクティビティデータ
//===================================
public class CampaignActivityInfo
{
	// セットするフォント色
	private static readonly string STR_OTHER =		"[FFFFFF]";
	/// <summary>
	/// Color tags are bracketed hex codes placed in front of the text. GetPlayerName inserts a tab
	/// after each '[' in names so a name cannot form such a tag.
	/// </summary>
	private static readonly string STR_MINE =		"[FF8C00]";
	
	// クエストクリアの色
	private static readonly string STR_CLEAR =		"[00FFFF]";
	
	// 終了ログの色
	public static readonly string STR_ENDLINE =		"[FF0000]";
	
	/// <summary>
	/// The server record. Every text and ID getter reads it live, except Msg, which is fixed at
	/// construction.
	/// </summary>
	private RocCampaignActivity					m_RocCampaignActivity;
	
	//-------------------------------------
	// 区切りメッセージ識別（値は優先度）
	//-------------------------------------
	public enum EMsg
	{
		/// <summary>
		/// Enum values double as priorities: a lower value wins in CreateActivityInfo. They also
		/// form the numeric suffix of the localization keys in GetText and GetLog.
		/// </summary>
		e01 = 0,			// クエストクリア

		e02,				// ハントゾンビ
		e03,				// ハントギミック
		e04,				// ハントレア０
		e05,				// ハントレア１
		e06,				// ハントレア２
		e07,				// ハント同名(card_id)
		e08,				// ハント同レア度(rarity)
		e09,				// ハント同属性(attribute)

		e10,				// 版権イベントミッション
		e11,				// 版権エネミーミッション

		/// <summary>
		/// GetMsg returns eMax when no counter is positive. No text case handles it, so its Text
		/// and log message are empty.
		/// </summary>
		eMax,
	}
	
	//-------------------------------------
	// コンストラクタ
	//-------------------------------------
	public CampaignActivityInfo(RocCampaignActivity rocCampaignActivity)
	{
		Init(rocCampaignActivity);
	}
	
	//-------------------------------------
	// テキストゲッター
	//-------------------------------------
	public string Text		{ get { return GetText(true);  } }
	/// <summary>
	/// Log puts the color tag in front of the date line. LogforLineDivide gives the same date and
	/// message without color.
	/// </summary>
	public string Log		{ get { return GetColor() + GetDate() + "\n" + GetLog(false);	} }
	public string LogforLineDivide			{ get { return GetDate() + "\n" + GetLog(false);	} }
	/// <summary>
	/// The end-of-log variant always shows the fixed quest-clear message, whatever this record's
	/// type.
	/// </summary>
	public string EndLogforLineDivide		{ get { return GetDate() + "\n" + Localization.instance.Get("CAMPAIGN_QUEST_CLEAR_01");	} }
	
	//-------------------------------------
	// 優先度ゲッター
	//-------------------------------------
	public EMsg Msg			{ get; private set; }
	/// <summary>
	/// Numeric form of Msg, used for deduplication and the key suffixes.
	/// </summary>
	public int	Prio		{ get { return (int)Msg; } }
	
	// クエストID
	public int	QuestID		{ get { return m_RocCampaignActivity.CampaignQuestId; } }
	
	// ユーザの操作か
	public bool	IsUser		{ get { return m_RocCampaignActivity.TargetPlayerId == GameMng.Inst.PlayerInfo.PlayerID; } }
	
	//-------------------------------------
	// 初期化
	//-------------------------------------
	private void Init(RocCampaignActivity rocCampaignActivity)
	{
		m_RocCampaignActivity = rocCampaignActivity;	
		// Msg is classified once. Later changes to the record's counters do not reclassify it.
		Msg = GetMsg(rocCampaignActivity);
	}
	
	//-------------------------------------
	// メッセージカラーを取得
	//-------------------------------------
	public string GetColor()
	{
		// ユーザの操作
		if(IsUser)
		{
			// The player's own entries always get the orange tag, even when they are quest clears.
			return STR_MINE;
		}
		
		// クエストクリア
		if(Msg == EMsg.e01)
		{
			return STR_CLEAR;
		}
		
		// その他
		return STR_OTHER;
	}
	
	//-------------------------------------
	// テキストを取得
	//-------------------------------------
	private string GetText(bool noNewLine)
	{
		// Two-digit suffix: e03, value 2, looks up "CAMPAIGN_ACTIVITY_MES_02". Every case formats
		// player name as {0}, quest name as {1} and, for hunts and missions, the matching counter
		// as {2}.
		string format = Localization.instance.Get("CAMPAIGN_ACTIVITY_MES_" + Prio.ToString("00"));
		string text = string.Empty;
		
		switch(Msg)
		{
		case EMsg.e01:
			{
				text = string.Format(format, GetPlayerName(), GetQuestName());
			}
			break;
		case EMsg.e02:
			{
				text = string.Format(format, GetPlayerName(), GetQuestName(), m_RocCampaignActivity.HuntZombieCount);
			}
			break;
		case EMsg.e03:
			{
				text = string.Format(format, GetPlayerName(), GetQuestName(), m_RocCampaignActivity.HuntGimmickCount);
			}
			break;
		case EMsg.e04:
			{
				text = string.Format(format, GetPlayerName(), GetQuestName(), m_RocCampaignActivity.HuntSilhouette0Count);
			}
			break;
		case EMsg.e05:
			{
				text = string.Format(format, GetPlayerName(), GetQuestName(), m_RocCampaignActivity.HuntSilhouette1Count);
			}
			break;
		case EMsg.e06:
			{
				text = string.Format(format, GetPlayerName(), GetQuestName(), m_RocCampaignActivity.HuntSilhouette2Count);
			}
			break;
		case EMsg.e07:
			{
				text = string.Format(format, GetPlayerName(), GetQuestName(), m_RocCampaignActivity.HuntCardCount);
			}
			break;
		case EMsg.e08:
			{
				text = string.Format(format, GetPlayerName(), GetQuestName(), m_RocCampaignActivity.HuntRarityCount);
			}
			break;
		case EMsg.e09:
			{
				text = string.Format(format, GetPlayerName(), GetQuestName(), m_RocCampaignActivity.HuntAttributeCount);
			}
			break;
		case EMsg.e10:
			{
				text = string.Format(format, GetPlayerName(), GetQuestName(), m_RocCampaignActivity.MissionEventCount);
			}
			break;
		case EMsg.e11:
			{
				text = string.Format(format, GetPlayerName(), GetQuestName(), m_RocCampaignActivity.MissionEnemyCount);
			}
			break;
		}
		
		// Text passes true, so newlines in the localized format are removed for single-line
		// display.
		if(noNewLine)
		{
			text = text.Replace("\n", string.Empty);
		}
		
		return text;
	}
	
	//-------------------------------------
	// ログを取得
	//-------------------------------------
	private string GetLog(bool noNewLine)
	{
		// Three-digit suffix: e03 looks up "RECENT_CAMPAIGN_LOG_MESSAGE_002". Apart from e01, log
		// formats take the player name and the counter, with no quest name.
		string format = Localization.instance.Get("RECENT_CAMPAIGN_LOG_MESSAGE_" + Prio.ToString("000"));
		string text = string.Empty;
		
		switch(Msg)
		{
		case EMsg.e01:
			{
				text = string.Format(format, GetPlayerName(), GetQuestName());
			}
			break;
		case EMsg.e02:
			{
				text = string.Format(format, GetPlayerName(), m_RocCampaignActivity.HuntZombieCount);
			}
			break;
		case EMsg.e03:
			{
				text = string.Format(format, GetPlayerName(), m_RocCampaignActivity.HuntGimmickCount);
			}
			break;
		case EMsg.e04:
			{
				text = string.Format(format, GetPlayerName(), m_RocCampaignActivity.HuntSilhouette0Count);
			}
			break;
		case EMsg.e05:
			{
				text = string.Format(format, GetPlayerName(), m_RocCampaignActivity.HuntSilhouette1Count);
			}
			break;
		case EMsg.e06:
			{
				text = string.Format(format, GetPlayerName(), m_RocCampaignActivity.HuntSilhouette2Count);
			}
			break;
		case EMsg.e07:
			{
				text = string.Format(format, GetPlayerName(), m_RocCampaignActivity.HuntCardCount);
			}
			break;
		case EMsg.e08:
			{
				text = string.Format(format, GetPlayerName(), m_RocCampaignActivity.HuntRarityCount);
			}
			break;
		case EMsg.e09:
			{
				text = string.Format(format, GetPlayerName(), m_RocCampaignActivity.HuntAttributeCount);
			}
			break;
		case EMsg.e10:
			{
				// チームを作成していなければ従来通りのメッセージを返す
				// ※クリア通知のログにクエストIDが入っており、チームを作っていない場合に24h経つとリアルタイム期間外となるため、
				// クエストIDからメッセージを探し出すと同じメッセージが返ってきてしまう
				if (!GameMng.Inst.PlayerInfo.Campaign.IsExist)
				{
				    text = string.Format(format, GetPlayerName(), m_RocCampaignActivity.MissionEventCount);
				    break;
				}

				// 該当クエストから対象メッセージを取得
				Tm_campaign_quest_list paramCampaignQuest = ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignQuestList(m_RocCampaignActivity.CampaignQuestId, true);

				// When the quest template exists, its activity_log_type picks the message. A
				// negative type clamps to 0, giving "RECENT_CAMPAIGN_LOG_MESSAGE_E00", and type 3
				// gives "..._E03".
				if (paramCampaignQuest != null)
				{
					// activity_log_typeをタイトル番号としてローカライズにアクセス
					text = string.Format(Localization.Localize("RECENT_CAMPAIGN_LOG_MESSAGE_E" + Mathf.Max(paramCampaignQuest.activity_log_type, 0).ToString("00")),
					     				 GetPlayerName(), m_RocCampaignActivity.MissionEventCount);
				}
				else
				{
					// Without a quest template, the generic e10 log format is used.
					text = string.Format(format, GetPlayerName(), m_RocCampaignActivity.MissionEventCount);
				}
			}
			break;
		case EMsg.e11:
			{
				text = string.Format(format, GetPlayerName(), m_RocCampaignActivity.MissionEnemyCount);
			}
			break;
		// eMax lands here and leaves text empty.
		default:
			// 予期しない値の場合の処理
			break;
		}
		
		if(noNewLine)
		{
			text = text.Replace("\n", string.Empty);
		}
		
		return text;
	}
	
	//-------------------------------------
	// テキストを取得
	//-------------------------------------
	private string GetTextWithColor()
	{
		// Color tag followed by the full text, with its newlines kept.
		return GetColor() + GetText(false);
	}
	
	//-------------------------------------
	// 日時を取得
	//-------------------------------------
	private string GetDate()
	{
		// RegisterDate is converted to JST. The angle brackets are literal in the format, giving
		// month/day and 24-hour time wrapped in "<" and ">".
		return UnixTimeHelper.GetDateTimeJST(m_RocCampaignActivity.RegisterDate).ToString("<MM/dd HH:mm>");
	}

	//-------------------------------------
	// 日時を取得
	//-------------------------------------
	private string GetDateWithColor()
	{
		return GetColor() + GetDate();
	}
	
	//-------------------------------------
	// メッセージを取得
	//-------------------------------------
	private EMsg GetMsg(RocCampaignActivity roc)
	{
		// 取得処理と1:1対応をしていない項目が多いため
		// 毎回、カウント数を見て変換を行う必要がある
		if(roc.IsClear > 0)
		{
			// Check order decides the type when several counters are positive: clear, then
			// gimmick, silhouettes 0 to 2, card, rarity, attribute, then zombie, then the two
			// missions. Zombie is tested after the other hunts even though e02 is declared before
			// them. A record with zombie 5 and gimmick 1 becomes e03.
			return EMsg.e01;
		}
		if(roc.HuntGimmickCount > 0)
		{
			return EMsg.e03;
		}
		if(roc.HuntSilhouette0Count > 0)
		{
			return EMsg.e04;
		}
		if(roc.HuntSilhouette1Count > 0)
		{
			return EMsg.e05;
		}
		if(roc.HuntSilhouette2Count > 0)
		{
			return EMsg.e06;
		}
		if(roc.HuntCardCount > 0)
		{
			return EMsg.e07;
		}
		if(roc.HuntRarityCount > 0)
		{
			return EMsg.e08;
		}
		if(roc.HuntAttributeCount > 0)
		{
			return EMsg.e09;
		}
		if(roc.HuntZombieCount > 0)
		{
			return EMsg.e02;
		}
		if(roc.MissionEventCount > 0)
		{
			return EMsg.e10;
		}
		if(roc.MissionEnemyCount > 0)
		{
			return EMsg.e11;
		}
		
		// 予期しない値の場合は終了
		return EMsg.eMax;
	}
	
	//-------------------------------------
	// チーム名を取得
	//-------------------------------------
	private string GetTeamName()
	{
		// Reads the team name from the global player's campaign, not from this record.
		return GameMng.Inst.PlayerInfo.Campaign.GetTeamName();
	}
	
	//-------------------------------------
	// クエスト名を取得
	//-------------------------------------
	private string GetQuestName()
	{
		// Quest title is looked up by this record's campaign quest ID.
		return LocalizeName.CampaignQuestTitle(m_RocCampaignActivity.CampaignQuestId);
	}
	
	//-------------------------------------
	// プレイヤー名を取得
	//-------------------------------------
	private string GetPlayerName()
	{
		// [ｘｘｘ]のようなプレイヤーネームのせいでフォント色が固定で白色になるのを防ぐ
		return ZALDENEXNetAPI.UTF8Base64ToString(m_RocCampaignActivity.TargetPlayerName).Replace("[", "[\t");
	}
}

//===================================
// プレイヤーのキャンペーン情報
//===================================
public class PlayerCampaignInfo
{
	/// <summary>
	/// Null until UpdateFrom(RocCampaign) and again after Clear. IsExist tests it, while
	/// TemplateID, TeamIndex, the read flags and the dates dereference it unchecked, so callers
	/// check IsExist first.
	/// </summary>
	private RocCampaign					m_RocCampaign;
	private RocCampaignQuestList		m_RocCampaignQuestList;
	private RocCampaignTeam				m_rocCampaignTeam;
	
	//--------------
	// m_ParamMng		だと、パラメータが切り替わるので、
	// クラスハンドルが取得できる一番最初の情報にアクセスする（編集はしない）
	private Tm_campaign_list			m_TmCampaignList;
	/// <summary>
	/// Both template rows are looked up in UpdateFrom(RocCampaign) and may be null. Type and the
	/// EventID getters dereference them unchecked.
	/// </summary>
	private Tm_campaign_text_list		m_TmCampaignTextList;
	//--------------
	
	private List<CampaignQuestInfo>		m_QuestInfoList			= null;		// サーバから取得したクエスト情報
	
	/// <summary>
	/// Created and initialized in Init. UpdateFrom(bool, ...) forwards activity responses to it.
	/// </summary>
	private CampaignActivity			m_Activity				= null;		// アクティビティ
	
	private List<CampaignTeamMemberInfo>		m_TeamMemberList	= null;		// チームメンバー
	
	//-------------------------------------
	// キャンペーン情報が存在するか
	//-------------------------------------
	public bool IsExist			{ get { return m_RocCampaign != null; }	}
	
	//-------------------------------------
	// パラメータ番号
	//-------------------------------------
	public int TemplateID		{ get { return m_RocCampaign.CampaignTemplateId; }	}
	
	//-------------------------------------
	// ステータス
	//-------------------------------------
	public CampaignDefine.EState State			{ get { return (CampaignDefine.EState)(IsExist ? m_RocCampaign.EventState : (int)CampaignDefine.EState.eFinish);		} }
	/// <summary>
	/// Written by both UpdateFrom(RocPlayerAsync) and UpdateFrom(RocCampaign), and reset to eNone
	/// by Clear. State, just above, reports eFinish when no campaign is stored.
	/// </summary>
	public CampaignDefine.EPlayerState PlayerState	{ get; private set;	}
	
	//-------------------------------------
	// 所属チームインデックス
	//-------------------------------------
	public int TeamIndex		{ get { return m_RocCampaign.TeamIndex; }		}
	
	//-------------------------------------
	// 各種既読フラグ
	//-------------------------------------
	public bool IsStartRead		{ get { return m_RocCampaign.IsStartRead > 0; } }	// 開始アイコンの既読フラグ
	public bool IsCloseRead		{ get { return m_RocCampaign.IsCloseRead > 0; } }	// 終了アイコンの既読フラグ
	/// <summary>
	/// Both flags are false while no quest list has been received.
	/// </summary>
	public bool IsComplete		{ get { return m_RocCampaignQuestList != null && m_RocCampaignQuestList.IsComplete > 0; } }		// クエストを全て達成した
	public bool IsCompleteRead	{ get { return m_RocCampaignQuestList != null && m_RocCampaignQuestList.IsCompleteRead > 0; } }	// 達成を既に見た
	
	//-------------------------------------
	// 日時
	//-------------------------------------
	public UInt64 StartDateTime	{ get { return m_RocCampaign.StartDatetime; }	}
	/// <summary>
	/// Raw server values, passed through without conversion.
	/// </summary>
	public UInt64 EndDateTime	{ get { return m_RocCampaign.EndDatetime; }		}

	//-------------------------------------
	// 種別
	//-------------------------------------
	public CampaignDefine.EType Type		{ get { return (CampaignDefine.EType)m_TmCampaignList.type; }	}

	//-------------------------------------
	// ミニゲーム検索用ID
	//-------------------------------------
	public int EventID0			{ get { return m_TmCampaignTextList.event_id_0; }	}
	public int EventID1			{ get { return m_TmCampaignTextList.event_id_1; }	}
	public int EventID2			{ get { return m_TmCampaignTextList.event_id_2; }	}
	
	//-------------------------------------
	// 単体のキャンペーンか？
	//-------------------------------------
	public bool IsSingle		{ get { return Type == CampaignDefine.EType.eSingle; }	}

	//-------------------------------------
	// ユーザのアクティビティを取得
	//-------------------------------------
	public CampaignActivity Activity			{ get { return m_Activity; } }

	//-------------------------------------
	// キャンペーンイベント状態をセット
	//-------------------------------------
	public int RocCampaignEventState {
		set
		{ 
            // Ignored when no campaign is stored. The property has no getter.
            if (m_RocCampaign != null) {
                m_RocCampaign.EventState = value;
            }
		}
	}

	//-------------------------------------
	// 初期化
	//-------------------------------------
	public void Init()
	{
		// メンバ変数の初期化
		m_RocCampaign = null;
		// Init resets all records and creates fresh lists. It must run before any UpdateFrom,
		// Clear or list query.
		m_RocCampaignQuestList = null;
		m_rocCampaignTeam = null;
		
		m_TmCampaignList = null;
		m_TmCampaignTextList = null;
		
		m_QuestInfoList = new List<CampaignQuestInfo>();
    	
		// The activity object needs its own Init, or its lists stay null.
		m_Activity = new CampaignActivity();
		m_Activity.Init();
		
		m_TeamMemberList = new List<CampaignTeamMemberInfo>();
	}

	//-------------------------------------
	// 後処理
	//-------------------------------------
	public void Dispoes()
	{
		// Dispoes tears everything down and nulls the lists. Init must run again before further
		// use.
		if(m_TeamMemberList != null)
		{
			m_TeamMemberList.Clear();
			m_TeamMemberList = null;
		}
		
		if(m_Activity != null)
		{
			m_Activity.Dispose();
			m_Activity = null;
		}
		
		if(m_QuestInfoList != null)
		{
			m_QuestInfoList.Clear();
			m_QuestInfoList = null;
		}
        
		
		m_RocCampaign = null;
		m_RocCampaignQuestList = null;
		m_rocCampaignTeam = null;
		
		m_TmCampaignList = null;
		m_TmCampaignTextList = null;
	}

	//-------------------------------------
	// 進行中イベントのクエスト数を取得
	//-------------------------------------
	public int GetQuestNumInActiveCampaign()
	{
		// パラメータを取得
		int campaignId = m_RocCampaign.CampaignTemplateId;
		
		// クエストデータを取得
		Tm_campaign_quest_list[] paramList = ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignQuestListInCampaign(campaignId, false);
		
		// Counts template quests for the stored campaign, independent of the server quest list.
		// Requires IsExist.
		return paramList.Length;
	}
	
	//-------------------------------------
	// 全クエストの情報を取得
	//-------------------------------------
	public CampaignQuestInfo[] GetQuestList()
	{
		return m_QuestInfoList.ToArray();
	}
	
	//-------------------------------------
	// 対象のクエスト情報を取得
	//-------------------------------------
	public CampaignQuestInfo[] GetQuestList(bool isClose)
	{
		List<CampaignQuestInfo> resQuestList = new List<CampaignQuestInfo>();
		
		foreach(CampaignQuestInfo questInfo in m_QuestInfoList)
		{
			// isClose true returns closed quests and false returns open ones. The result is a new
			// array each call.
			if(questInfo.IsClose() == isClose)
			{
				resQuestList.Add(questInfo);
			}
		}
		
		return resQuestList.ToArray();
	}
	
	//-------------------------------------
	// 対象のクエスト情報を取得
	//-------------------------------------
	public CampaignQuestInfo[] GetActiveQuestList()
	{
		List<CampaignQuestInfo> resQuestList = new List<CampaignQuestInfo>();
		
		foreach(CampaignQuestInfo questInfo in m_QuestInfoList)
		{
			// A quest counts as active when it is idle, in check or executing.
			if(questInfo.QuestState == QuestDefine.EState.eIdle ||
			   questInfo.QuestState == QuestDefine.EState.eCheck ||
				questInfo.QuestState == QuestDefine.EState.eExec)
			{
				resQuestList.Add(questInfo);
			}
		}
		
		return resQuestList.ToArray();
	}

	//-------------------------------------
	// 指定したテンプレートIDのクエスト情報を取得
	//-------------------------------------
	public QuestInfo GetQuestInfo(int id)
	{
		// Copies the list on each call and returns the first quest whose ID matches, or null.
		return Array.Find(m_QuestInfoList.ToArray(), (QuestInfo i) => i.ID == id);
	}

	//-------------------------------------
	// すべてのクエスト情報を取得
	//-------------------------------------
	public QuestInfo[] GetQuestInfoAll()
	{
		return m_QuestInfoList.ToArray();
	}

	//-------------------------------------
	// 全チームメンバー情報を取得
	//-------------------------------------
	public CampaignTeamMemberInfo[] GetTeamMemberInfoAll()
	{
		return m_TeamMemberList.ToArray();
	}

	//-------------------------------------
	// チーム名を取得
	//-------------------------------------
	public string GetTeamName()
	{
		// Team name comes from localization, parameterized by TeamIndex. Requires a stored
		// campaign.
		return Localization.Localize("CAMPAIGN_TEAM_NAME", m_RocCampaign.TeamIndex);
	}

	//-------------------------------------
	// 情報を要求
	//-------------------------------------
	public void RequestActivity(Action<bool> didEnd)
	{
		// サーバキャンペーン情報取得前なら何もせずに終了
		// チームを作っていない場合も何もせずに終了
		if(!IsExist || TeamIndex == 0)
		{
			// With no campaign, or TeamIndex 0, no request is sent and didEnd is called with true.
			if(didEnd != null)
			{
				didEnd(true);
			}
			
			return;
		}
		
		// didEnd is handed straight to the network call, which owns calling it.
		ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignGetActivityList(didEnd);
	}

	//-------------------------------------
	// サーバーから取得した情報をクリア（無効状態になる）
	//-------------------------------------
	public void Clear()
	{
		// キャンペーンクリア
		m_RocCampaign = null;
		
		// プレイヤーの状態
		PlayerState = CampaignDefine.EPlayerState.eNone;
		
		// サーバからとってきたクエスト情報
		m_RocCampaignQuestList = null;

		// パラメータ関係
		m_TmCampaignList = null;
		// Team data, the team member list and the activity log list are not reset here. Of the
		// activity data, only the info list is cleared.
		m_TmCampaignTextList = null;
		
		// クエスト情報
		m_QuestInfoList.Clear();
		
		// アクティビティ情報
		m_Activity.Clear();
	}

	//-------------------------------------
	// チームを作成しているか？
	//-------------------------------------
	public bool IsTeamMaked()
	{
		// Without a campaign the later checks would dereference null, so this returns false first.
		if(!IsExist)
		{
			return false;
		}
		
		// True only when the campaign is open, the player is in eStart and the start icon is still
		// unread.
		if(State			== CampaignDefine.EState.eOpen &&
		   PlayerState		== CampaignDefine.EPlayerState.eStart &&
		   !IsStartRead)
		{
			return true;
		}
		
		return false;
	}

	//-------------------------------------
	// 実行中タイプのクエストがあるか？
	//-------------------------------------
	public CampaignQuestInfo GetExecQuestByType(QuestDefine.EType type)
	{
		// First executing quest of the given type, or null.
		CampaignQuestInfo info = Array.Find(m_QuestInfoList.ToArray(), (CampaignQuestInfo i) => i.QuestState == QuestDefine.EState.eExec && i.Type == type);
		return info;
	}

	//-------------------------------------
	// 受注中タイプのクエストがあるか？
	//-------------------------------------
	public CampaignQuestInfo GetActiveQuestByType(QuestDefine.EType type)
	{
		// First active quest of the type, suspended or not.
		CampaignQuestInfo info = Array.Find(m_QuestInfoList.ToArray(), (CampaignQuestInfo i) => i.Type == type && i.isActive);
		return info;
	}

	//-------------------------------------
	// 受注中タイプのクエストがあるか？
	//-------------------------------------
	public CampaignQuestInfo GetRecievedQuestByType(QuestDefine.EType type)
	{
		// Same as GetActiveQuestByType, but suspended quests are skipped.
		CampaignQuestInfo info = Array.Find(m_QuestInfoList.ToArray(), (CampaignQuestInfo i) => i.Type == type && i.isActive && i.QuestState != QuestDefine.EState.eSuspend);
		return info;
	}

	//-------------------------------------
	// 狩りクエストがあるか？
	//-------------------------------------
	public bool IsExistExecHuntQuest()
	{
		return GetExecQuestByType(QuestDefine.EType.eHunt) != null;
	}
	
	//-------------------------------------
	// すべてのクエスト情報と同等のデータがもらえるリストを取得
	//-------------------------------------
	public ArrayList GetAllQuestAry()
	{
		// Untyped ArrayList copy of the quest infos, in list order.
		ArrayList allQuestAry = new ArrayList();
		QuestInfo[] all = GetQuestInfoAll();
		
		foreach(QuestInfo info in all)
		{
			allQuestAry.Add(info);
		}

		return allQuestAry;
	}

	//-------------------------------------
	// UpdateFroms
	//-------------------------------------
	public void UpdateFrom(RocPlayerAsync rocPlayerAsync)
	{
		// プレイヤーの状態を変化
		PlayerState = (CampaignDefine.EPlayerState)rocPlayerAsync.CampaignPlayerstate;
	}
	
	public void UpdateFrom(RocCampaign rocCampaign)
	{
		// Replaces the stored campaign and overwrites PlayerState from it.
		m_RocCampaign = rocCampaign;
		
		// プレイヤーの状態
		PlayerState = (CampaignDefine.EPlayerState)m_RocCampaign.PlayerState;
		
		// テンプレートのロードが間に合っていればロードから情報を取得
		// 間に合っていない場合は、後ほど取得する
		m_TmCampaignList = ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignList(m_RocCampaign.CampaignTemplateId);
		// Both template lookups are repeated on every campaign update and may return null.
		m_TmCampaignTextList = ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignTextList(m_RocCampaign.CampaignTemplateId);
	}
	
	public void UpdateFrom(RocCampaignQuestList rocCampaignQuestList)
	{
		m_RocCampaignQuestList = rocCampaignQuestList;
		// The full quest list is rebuilt from this response.
		CreateQuestInfo();
	}
	
	public void UpdateFrom(RocCampaignQuest rocCampaignQuest)
	{
		// Updates a matching quest or appends a new one.
		UpdateQuestInfo(rocCampaignQuest);
	}
	
	public void UpdateFrom(bool log, RocCampaignActivityList rocCampaignActivityList)
	{
		m_Activity.UpdateFrom(log, rocCampaignActivityList);
	}
	
	public void UpdateFrom(RocCampaignTeam rocCampaignTeam)
	{
		m_rocCampaignTeam = rocCampaignTeam;
		
		// The member list is rebuilt from scratch in the record's member order.
		m_TeamMemberList.Clear();
		
		for(int i = 0; i < m_rocCampaignTeam.MemberList.Length; ++i)
		{
			CampaignTeamMemberInfo teamMemberInfo = new CampaignTeamMemberInfo();
			
			teamMemberInfo.UpdateFrom(m_rocCampaignTeam.MemberList[i]);
			
			m_TeamMemberList.Add(teamMemberInfo);
		}
	}
	
	//-------------------------------------
	// クエスト情報を構築
	//-------------------------------------
	private void CreateQuestInfo()
	{
		// いったん空にする
		m_QuestInfoList.Clear();
		
		foreach(RocCampaignQuest roc in m_RocCampaignQuestList.CampaignQuestList)
		{
			AddQuestInfo(roc);
		}
	}
	
	//-------------------------------------
	// クエスト情報を追加
	//-------------------------------------
	private void AddQuestInfo(RocCampaignQuest rocCampaignQuest)
	{
		m_QuestInfoList.Add(new CampaignQuestInfo(rocCampaignQuest));
	}
	
	//-------------------------------------
	// クエスト情報を更新
	//-------------------------------------
	private void UpdateQuestInfo(RocCampaignQuest rocCampaignQuest)
	{
		bool createNew = false;
		
		foreach(CampaignQuestInfo questInfo in m_QuestInfoList)
		{
			// Stops at the first quest info whose UpdateFrom returns true. If none does, the
			// record is appended as a new entry.
			if(questInfo.UpdateFrom(rocCampaignQuest))
			{
				createNew = true;
				
				break;
			}
		}
		
		if(!createNew)
		{
			AddQuestInfo(rocCampaignQuest);
		}
	}
}
