/*
 * Drives an event message window that types text page by page, plus several UI helpers used around
 * it. EventStageMsgWnd splits a message into pages of at most the label's line count and queues
 * one EventTextCounter per page. Each frame it asks the current counter how much to reveal; the
 * counter grows a prefix of its page by the character count TextSpeedCtrl returns and jumps over
 * color, newline and italic markup so no tag is shown half typed. UIEvent instantiates an event
 * stage, forwards its close and closes itself when opening fails. InfoPopup lays out one- or
 * two-button dialogs, ItemIconAtlas maps item kinds and template ids to sprite names and atlases,
 * and PhotoFrame tweens a copy of a card sprite into a frame over a fading backdrop and back.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Message window whose pages are kept in m_TextCountQueue; Init must run before any other method,
/// since it caches the child labels and sprites they all use.
/// </summary>
public class EventStageMsgWnd : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// True while the window's GameObject is active; Valid, Set and Invalid change this.
	/// </summary>
	public bool isValid
	{
		get
		{
			return gameObject.activeSelf;
		}
	}

	/// <summary>テキストが全て表示されて、操作を受け付ける状態になっているか</summary>
	public bool isComp { get; private set; }
	/// <summary>テキストが表示し終わったか</summary>
	private bool isWndEnd { get; set; }

	/// <summary>
	/// Caches child widgets by fixed path names, gives the anchor a camera, records the label's
	/// default line width for SplitText, and leaves the window hidden and idle with isComp true.
	/// </summary>
	public void Init()
	{
		m_Name = transform.FindChild("Name_Anchor_L/Text_name").gameObject.GetComponent<UILabel>();
		m_Text = transform.FindChild("Text_Words").gameObject.GetComponent<UILabel>();
		m_MsgWnd = transform.FindChild("m_messege_window").gameObject.GetComponent<UISprite>();
		m_NameWnd = transform.FindChild("Name_BG").gameObject.GetComponent<UISprite>();
		// The arrow is taken as the parent object of the first Animation component found among the
		// children.
		m_Arrow = GetComponentInChildren<UnityEngine.Animation>().transform.parent.gameObject;

		UIAnchor anchor = GetComponentInChildren<UIAnchor>();
		// Walks up from the anchor's parent: the first ancestor carrying a Camera wins, otherwise
		// an ancestor UIAnchor that already has a uiCamera lends it; if neither is found by the
		// root, uiCamera ends null.
		for (UnityEngine.Transform pTrans = anchor.transform.parent; pTrans != null; pTrans = pTrans.transform.parent){
			anchor.uiCamera = pTrans.GetComponent<UnityEngine.Camera>();
			if (anchor.uiCamera != null)
				break;
			UIAnchor parentAnchor = pTrans.GetComponent<UIAnchor>();
			if (parentAnchor != null)	{
				anchor.uiCamera = parentAnchor.uiCamera;
				if (anchor.uiCamera != null)
					break;
			}
		}

		this.isComp = true;
		this.isWndEnd = false;
		// Saved so each SplitText can restore the width before line breaking, because SplitText
		// overwrites lineWidth with the processed width.
		m_iDefFieldWidth = m_Text.lineWidth;

		this.Invalid();
	}

	public void Valid()
	{
		this.gameObject.SetActive(true);
	}

	public void Invalid()
	{
		// Setting isComp makes Update stop typing while the window is hidden.
		this.isComp = true;

		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows or hides the labels, arrow and both window sprites together and clears both texts
	/// either way; disabling this component also stops Update from running.
	/// </summary>
	public void SetDisp(bool isDisp)
	{
		m_Name.gameObject.SetActive(isDisp);
		m_Text.gameObject.SetActive(isDisp);
		m_Arrow.gameObject.SetActive(isDisp);
		m_Name.text = string.Empty;
		m_Text.text = string.Empty;
		m_NameWnd.enabled = isDisp;
		m_MsgWnd.enabled = isDisp;

		this.enabled = isDisp;
	}

	public void SetFontEffect( UILabel.Effect effect )
	{
		m_Text.effectStyle = effect;
	}

	/// <summary>名前とメッセージをセットする</summary>
	public void Set(string name, string mes)
	{
		this.gameObject.SetActive(true);
		m_Arrow.gameObject.SetActive(false);

		this.isComp = false;
		this.isWndEnd = false;

		// The name backdrop is hidden for a null or empty name, but the name label still receives
		// the color tag prefix.
		m_NameWnd.enabled = !string.IsNullOrEmpty(name);
		m_Name.text = "[FF8080]" + name;

		// ウィンドウ封に分割する際に、ウィンドウの幅を変更しない。
		// ウィンドウの幅を変更した場合は、文字列の再生成を行うと、パースに入る前にタグと\nが定数に変換される。
		// 変換を行うと、分割されたムービングテキストの情報が、変換前後で、-1から<i>の長さ文増減を行うため、
		// タグのIndex位置などで、定数化された文字列を差し引いてもずれる。
		// これを解決するために、ウィンドウの幅を元に戻す。
		m_TextCountQueue.Clear();
		SplitText(mes);
		if (m_TextCountQueue.Count > 0) 
		{
			m_TextCounter = m_TextCountQueue.Dequeue() as EventTextCounter;
		} 
		else 
		{
			this.isComp = true;
		}
		m_Text.text = string.Empty;
	}

	/// <summary>メッセージウィンドウのモードを変更する</summary>
	public void SetWindowMode(EventDataDefine.EWndDispType disp, EventDataDefine.EWndType type)
	{
		// An unknown display value hides the window, but the position switch below still runs
		// afterwards.
		switch(disp)
		{
		case EventDataDefine.EWndDispType.eNormal:
			m_MsgWnd.enabled = true;
			break;
		case EventDataDefine.EWndDispType.eUndisp:
			m_MsgWnd.enabled = false;
			break;
		default:
			Invalid();
			break;
		}

		switch(type)
		{
		case EventDataDefine.EWndType.eSystem:
			// System windows are placed at y 320 minus half the window sprite's y scale, so a
			// scale of 200 gives 220; the field is only scratch and is reset to 0, so eTalk always
			// places the window at x 0 and y 0.
			WINDOW_POS_TALK.y = 320f - (m_MsgWnd.gameObject.transform.localScale.y / 2f);
			transform.localPosition = new UnityEngine.Vector3(WINDOW_POS_TALK.x,WINDOW_POS_TALK.y,transform.localPosition.z);
			WINDOW_POS_TALK.y = 0.0f;
			break;
		case EventDataDefine.EWndType.eTalk:
			transform.localPosition = new UnityEngine.Vector3(WINDOW_POS_TALK.x,WINDOW_POS_TALK.y,transform.localPosition.z);
			break;
		default:
			Invalid();
			break;
		}
	}

	/// <summary>
	/// If the current page is still typing it is skipped to its end, which the next Update shows
	/// together with the arrow; if the page is finished and more pages are queued, the next page is
	/// loaded and the label cleared; on a finished last page nothing happens.
	/// </summary>
	public void DispAllText()
	{
		if (!this.isWndEnd)
		{
			m_TextCounter.Skip();
			return;
		}

		if (m_TextCountQueue.Count == 0)
		{
			return;
		}

		this.isWndEnd = false;
		m_TextCounter = m_TextCountQueue.Dequeue() as EventTextCounter;
		m_Text.text = string.Empty;
	}

	private void	Start()
	{
	}
	
	/// <summary>
	/// Advances the current page each frame until its counter reports the end; isWndEnd then
	/// freezes typing until DispAllText, and isComp becomes true only when that was the last page.
	/// </summary>
	private void	Update()
	{
		if (this.isComp || this.isWndEnd)
			return;

		this.isWndEnd = !m_TextCounter.Update();

		if (this.isWndEnd)
		{
			this.isComp = (m_TextCountQueue.Count == 0);
		}

		// The label is refreshed even on the finishing frame, so the full page text is written
		// before typing stops.
		m_Text.text = m_TextCounter.GetText();

		m_Arrow.gameObject.SetActive(this.isWndEnd);
	}

	/// <summary>
	/// Line-breaks the message at the default width, then groups the resulting lines into pages of
	/// maxLineCount lines and enqueues one counter per page; maxLineCount must be nonzero because
	/// it is used as a modulo divisor.
	/// </summary>
	private void SplitText(string mes)
	{
		int lineCount = m_Text.maxLineCount;
		string text = string.Empty;
		int fieldWidth = 0;
		m_Text.lineWidth = m_iDefFieldWidth;
		// Literal backslash-n pairs become real newlines before processing; the width the
		// processor reports then becomes the label width used for display.
		ProhibitionProcessor.LabelProcess(mes.Replace("\\n", "\n"), m_Text, out text, out fieldWidth);
		m_Text.lineWidth = fieldWidth;

		char[] newlineTags = new char[1] { '\n' };
		string[] texts = text.Split(newlineTags);

		System.Collections.ArrayList dividedTexts = new System.Collections.ArrayList();
		string add_line = string.Empty;
		for(int i = 0; i < texts.Length; ++i)
		{
			if (i % lineCount != 0)
			{
				add_line += "\n";
			}

			add_line += texts[i];

			if (i % lineCount == lineCount - 1)
			{
				dividedTexts.Add(add_line);
				add_line = string.Empty;
			}
		}

		// A trailing partial page is kept only if non-empty: for a, b and c each followed by a
		// newline, with 3 lines per page, the final empty element starts a fourth page and is
		// dropped.
		if(add_line != string.Empty) dividedTexts.Add(add_line);

		for (int pos = 0; pos < dividedTexts.Count; pos++)
		{
			m_TextCountQueue.Enqueue(new EventTextCounter(dividedTexts[pos] as string, false));
		}
	}

	private UILabel m_Name = null;
	private UILabel m_Text = null;
	private UISprite m_MsgWnd = null;
	private UISprite m_NameWnd = null;
	
	private UnityEngine.Vector3 WINDOW_POS_TALK = UnityEngine.Vector3.zero;
	private EventTextCounter m_TextCounter = null;
	
	/// <summary>送り矢印</summary>
	private UnityEngine.GameObject m_Arrow = null;
	/// <summary>規定のText_Wordsのウィンドウの幅</summary>
	private int m_iDefFieldWidth = 0;

	/// <summary>
	/// Pages still to be shown after the current one; holds EventTextCounter objects and is cleared
	/// by each Set.
	/// </summary>
	private System.Collections.Queue m_TextCountQueue = new System.Collections.Queue();
}

/// <summary>テキストを制御する部分 for event</summary>
public class EventTextCounter
{
	#region enum

	/// <summary>制御するリスト</summary>
	private enum EList
	{
		/// <summary>カラーコード</summary>
		eColor		= 0,
		/// <summary>カラーリセットコード</summary>
		eResetColor,
		/// <summary>\n</summary>
		eNewLine,
		/// <summary><i</summary>
		eItalicHead,
		/// <summary></i></summary>
		eItalicTail,

		/// <summary>
		/// eMax sizes JumpTag and m_Tags; each position list in m_Tags belongs to the JumpTag entry
		/// with the same index.
		/// </summary>
		eMax,
	};
	#endregion

	/// <summary>
	/// Builds the tag position lists once for the page; the lists must exist before SetTagIndexList
	/// fills them, and with bAnimSkip the whole page is revealed at once.
	/// </summary>
	public EventTextCounter(string text, bool bAnimSkip = false)
	{
		m_BaseText = text;

		for (int index = 0; index < m_Tags.Length; index++)
		{
			m_Tags[index] = new System.Collections.ArrayList();
		}
		// Converting literal backslash-n here keeps tag indexes and the speed control's length in
		// line with the text actually shown.
		m_BaseText = m_BaseText.Replace("\\n", "\n");
		m_TextCtrl = new TextSpeedCtrl(m_BaseText);

		SetTagIndexList(m_BaseText);

		if (bAnimSkip)
			Skip();
	}

	/// <summary>更新</summary>
	public bool Update()
	{
		//現在のTypeから一文字増やせる量を割り出す。
		m_AddCount = m_TextCtrl.Update();

		// A frame that adds nothing after typing began only reports progress; CheckTag is skipped
		// because no new characters were revealed.
		if (m_AddCount == 0 && m_Count > 0)
			return (m_Count < m_BaseText.Length);

		m_Count += m_AddCount;

		// After the count grows, any tag starting inside the newly revealed range is jumped over.
		CheckTag();

		// True means more text remains; m_Count may exceed the length after a tag jump, which
		// still reads as finished.
		return (m_Count < m_BaseText.Length);
	}

	/// <summary>表示テキストを返す</summary>
	public string GetText()
	{
		// Clamps an overshoot back to the text length so Substring stays in range.
		if (m_Count >= m_BaseText.Length)
		{
			Skip();
		}
		if (m_Count == 0)
			return string.Empty;

		return m_BaseText.Substring(0, m_Count);
	}

	/// <summary>アニメーションを最終コマまで飛ばす</summary>
	public void Skip()
	{
		m_Count = m_BaseText.Length;
	}

	/// <summary>各のリストにタグの情報をセットする</summary>
	private void SetTagIndexList(string text)
	{
		if (string.IsNullOrEmpty(text)) return;

		// Positions refer to the full page text, which never changes after construction, so they
		// stay valid for the counter's whole life.
		SetColorTagIndex(text, 0, m_Tags[(int)EList.eColor], m_Tags[(int)EList.eResetColor]);
		SetNewLineIndex(text, 0, m_Tags[(int)EList.eNewLine]);
		SetStyleTagIndex(text, 0, m_Tags[(int)EList.eItalicHead], m_Tags[(int)EList.eItalicTail]);
	}

	/// <summary>リストに色指定とリセットの位置を代入する</summary>
	private void SetColorTagIndex(string text, int startIdx, System.Collections.ArrayList colorList, System.Collections.ArrayList resetList)
	{
		if (string.IsNullOrEmpty(text) || text.Length < startIdx) return;

		// Looks for the next '[' from startIdx, the first character of the color sample in
		// JumpTag.
		int index = text.IndexOf(JumpTag[(int)EList.eColor][0], startIdx);
		if (index == -1)
			return;

		//[-]のとき
		if (index + 2 < text.Length && text[index + 2] == ']' && text[index + 1] == '-')
		{
			// A '[-]' is a color reset; scanning resumes right after its 3 characters.
			resetList.Add(index);
			SetColorTagIndex(text, index + 3, colorList, resetList);
			return;
		}
		//[FFFFFF]のとき
		if (index + 7 < text.Length && text[index + 7] == ']')
		{
			// Reached when ']' sits seven characters after '[', so any 8-character bracket counts
			// as a color tag, the same length as the JumpTag sample; other '[' characters are
			// passed over one at a time.
			colorList.Add(index);
			SetColorTagIndex(text, index + 8, colorList, resetList);
			return;
		}

		//次を探す
		SetColorTagIndex(text, index + 1, colorList, resetList);
	}

	/// <summary>リストに改行コードの位置を代入する</summary>
	private void SetNewLineIndex(string text, int startIdx, System.Collections.ArrayList list)
	{
		if (string.IsNullOrEmpty(text) || text.Length < startIdx) return;

		// Each newline position is recorded, and the search resumes one character past it.
		int index = text.IndexOf(JumpTag[(int)EList.eNewLine], startIdx);
		if (index == -1)
			return;

		list.Add(index);
		SetNewLineIndex(text, index + 1, list);
	}

	/// <summary>リストに<i></i>の位置を代入する</summary>
	private void SetStyleTagIndex(string text, int startIdx, System.Collections.ArrayList headList, System.Collections.ArrayList tailList)
	{
		if (string.IsNullOrEmpty(text) || text.Length < startIdx) return;

		int index = text.IndexOf("<", startIdx);
		if (index == -1)
			return;

		//<i>のとき
		if (index + 2 < text.Length && text[index + 2] == '>' && text[index + 1] == 'i')
		{
			// A '<i>' start; a '<' that opens neither form is skipped by one character.
			headList.Add(index);
			SetStyleTagIndex(text, index + "<i>".Length, headList, tailList);
			return;
		}
		//</i>
		if (index + 3 < text.Length && text[index + 3] == '>' && text[index + 1] == '/' && text[index + 2] == 'i')
		{
			// A '</i>' end; scanning resumes after its 4 characters.
			tailList.Add(index);
			SetStyleTagIndex(text, index + "</i>".Length, headList, tailList);
			return;
		}

		//次を探す
		SetStyleTagIndex(text, index + 1, headList, tailList);
	}

	/// <summary>現在のテキストに食い込んでるタグを回避する</summary>
	private void CheckTag()
	{
		//切れているタグを消し終わるまで回す
		bool bAdd = false;
		// Repeats until a full pass over all five lists finds no tag in the revealed range; after
		// any jump the pass restarts from the color list because the range has moved.
		do
		{
			bAdd = false;
			for (int index = 0; index < m_Tags.Length; index++)
			{
				bAdd |= IsTag(ref m_Tags[index], ref m_Count, JumpTag[index].Length);
				if (bAdd)
					break;
			}
		} while (bAdd);
	}

	/// <summary>対象のテキストがタグの場合、位置を更新して、Trueを返す</summary>
	private bool IsTag(ref System.Collections.ArrayList list, ref int count, int jumpLength)
	{
		// Checks the last m_AddCount positions before count. Example: page 'ab[-]cd', count 0 and
		// 3 added gives count 3 and range 0-2; the reset tag at 2 matches, so count becomes 6, the
		// next pass checks 3-5 and finds nothing, and 'ab[-]c' is shown.
		int start = count - m_AddCount;
		int index = -1;
		for (int i = 0; i < m_AddCount; i++)
		{
			int idx = list.IndexOf(start + i);
			if (idx < 0) continue;
			index = idx;
		}

		if (index == -1)
			return false;

		// The jump length is added to count, not to the tag's index, so where count lands depends
		// on where in the range the tag fell.
		count += jumpLength;

		return true;
	}

	/// <summary>テキストのカウンター量制御用 m_BaseTextの文字数まで加算</summary>
	private int m_Count = 0;
	/// <summary>完成形テキスト</summary>
	private string m_BaseText = string.Empty;
	// <summary>1フレームで文字数を増やす量</summary>
	private int m_AddCount = 0;
	/// <summary>浮遊ジャンプするタグ</summary>
	private readonly string[] JumpTag = new string[(int)EList.eMax]{
		"[FFFFFF]",// 色指定
		"[-]",// リセット
		"\n", // \n
		"<i>",// イタリック始点
		"</i>"// イタリック終点
	};
	/// <summary>浮遊ジャンプするタグの位置リスト</summary>
	private System.Collections.ArrayList[] m_Tags = new System.Collections.ArrayList[(int)EList.eMax];
	
	/// <summary>テキスト制御</summary>
	private TextSpeedCtrl m_TextCtrl = null;
}

/// <summary>文字送りの制御</summary>
public class TextSpeedCtrl
{
	/// <summary>コンストラクタ</summary>
	public TextSpeedCtrl(string text = "")
	{
		// MsgSpd of 100 or more reveals everything in one step; 50-99 gives spans of 0.9 down to
		// 0.5 fixed timesteps; below 50 gives 10 fixed timesteps at 0 down to 1 at 49.
		int speed = ZALDENEXApp.SharedInstance.LocalData.Config.MsgSpd;

		// 一括表示を選択している場合は、表示したい文字の長さになる。
		if(speed >= 100){
			m_fTextAnimSpan = -1;
			// In the timed modes m_TextLength keeps its field default of 1, which Update never
			// reads there.
			m_TextLength = text.Length;
		}else
		if (speed >= 50)
		{
			// Example: 75 gives 25 times 0.1, which is 2.5, cast to 2, plus 1 is 3, so the span is
			// 0.7 of a fixed timestep.
			speed = (int)UnityEngine.Mathf.Max(0, (speed - 50) * 0.1f);
			speed ++;
			m_fTextAnimSpan = UnityEngine.Time.fixedDeltaTime * (1f - (0.1f * speed));
		}
		else
		{
			// Example: 30 gives floor(6) = 6, so the span is 4 fixed timesteps.
			speed = UnityEngine.Mathf.FloorToInt(2f * speed * 0.1f);
			m_fTextAnimSpan = UnityEngine.Time.fixedDeltaTime * (10 - speed);
		}
	}

	/// <summary>現在の速度からTextの進み方を決めて、数値を返す</summary>
	public int Update()
	{
		// Instant mode returns the whole text length on every call.
		if(m_fTextAnimSpan < 0)
			return m_TextLength;

		// Time since the last advance decides how many whole spans passed: with span 0.014 and
		// 0.033 elapsed it returns 2 and restarts timing from now, dropping the remainder; below
		// one span it returns 0 and the mark stays, so time keeps accumulating.
		m_fTime += UnityEngine.Time.smoothDeltaTime;
		float time = m_fTime - m_fCount;
		//TextAnimSpan以上、時間がたったらカウントを進める
		if (m_fTime - m_fCount >= m_fTextAnimSpan)
		{
			m_fCount = m_fTime;
		}
		return (int)UnityEngine.Mathf.Max(0, (time / m_fTextAnimSpan));
	}

	/// <summary>テキスト送りのスパン</summary>
	private float m_fTextAnimSpan = 0.0f;
	/// <summary>累計時間</summary>
	private float m_fTime = 0.0f;
	/// <summary>カウンター</summary>
	private float m_fCount = 0.0f;
	// <summary>Textの表示Text</summary>
	private int m_TextLength = 1;
}

/// <summary>
/// イベント演出の開始
/// </summary>
public class UIEvent : MCView ,System.IDisposable
{
	/// <summary>
	/// Raised from Close before Dispose clears all handlers.
	/// </summary>
	public event System.Action DidClose;
	// チュートリアル用にこれ以上後ろが見えないように手前に寄せる
	private const float _Z = -250f;

	/// <summary>
	/// Set when the stage fails to open; the next Update then closes this view.
	/// </summary>
	private bool isFaild { get; set; }
	/// <summary>
	/// Init
	/// </summary>
	public static UIEvent Open(EventSimpleInfo info, bool isTouchBlock = true)
	{
		// Builds the UIEventStage prefab, attaches this component and initializes it; the caller
		// gets the live instance, for example to subscribe to DidClose.
		UnityEngine.GameObject go = UnityEngine.Object.Instantiate(MCSceneAssets.Load("Common/UIEventStage")) as UnityEngine.GameObject;
		UIEvent uiEvent = go.AddComponent<UIEvent>();
		uiEvent.Init(info, isTouchBlock);
		return uiEvent;
	}

	/// <summary>
	/// Init
	/// </summary>
	public static UIEvent Open(int id, bool isTouchBlock = true)
	{
		UnityEngine.GameObject go = UnityEngine.Object.Instantiate(MCSceneAssets.Load("Common/UIEventStage")) as UnityEngine.GameObject;
		UIEvent uiEvent = go.AddComponent<UIEvent>();
		uiEvent.Init(id, isTouchBlock);
		return uiEvent;
	}
	/// <summary>
	/// Dispose
	/// </summary>
	public void Dispose()
	{
		DidClose = null;
		if (!IsDestroyed)
			UnityEngine.Object.Destroy(gameObject);

	}
	/// <summary>
	/// Init
	/// </summary>
	public void Init(EventSimpleInfo info, bool isTouchBlock)
	{
		// The stage is created separately, initialized with the object of the first UIAnchor under
		// this view, placed at z -500 and opened from the info.
		UnityEngine.GameObject uiRoot = GetComponentInChildren<UIAnchor>().gameObject;

		UnityEngine.GameObject prefab = UnityEngine.Object.Instantiate(MCSceneAssets.Load("Common/EventStage")) as UnityEngine.GameObject;
		EventStage eventStage = prefab.GetComponent<EventStage>();
		eventStage.Init(uiRoot);
		eventStage.transform.localPosition = new UnityEngine.Vector3(0f, 0f, -500f);
		isFaild = !eventStage.Open(info, false);
		eventStage.SetTouchEnable(isTouchBlock);
		// The stage's own close event routes through Close, which raises DidClose and destroys
		// this view.
		eventStage.DidClose += () => Close();
	}
	public void Init(int id, bool isTouchBlock)
	{
		UnityEngine.GameObject uiRoot = GetComponentInChildren<UIAnchor>().gameObject;

		UnityEngine.GameObject prefab = UnityEngine.Object.Instantiate(MCSceneAssets.Load("Common/EventStage")) as UnityEngine.GameObject;
		EventStage eventStage = prefab.GetComponent<EventStage>();
		eventStage.Init(uiRoot);
		// Unlike the info overload, this one uses _Z and opens by id with automatic close mode and
		// no label effect.
		eventStage.transform.localPosition = new UnityEngine.Vector3(0f, 0f, _Z);
		isFaild = !eventStage.Open(id, EventStage.ECloseMode.eAuto, UILabel.Effect.None);
		eventStage.SetTouchEnable(isTouchBlock);
		eventStage.DidClose += () => Close();
	}
	private void Close()
	{
		if (DidClose != null) DidClose();
		Dispose();
	}
	private void Start()
	{
	}
	private void Update()
	{
		if(isFaild) Close();
	}
}

//--------------------------------------------------
/// <summary>
/// 決定ダイアログ.汎用品（仮名）
/// </summary>
public class InfoPopup : UnityEngine.MonoBehaviour
{
	private enum EWndType
	{
		eConfirm = 0,
		eAgree,
	};
	/// <summary>
	/// Starts as eConfirm, so SetTypeConfirm on a fresh popup returns at once and leaves the
	/// prefab's own button layout.
	/// </summary>
	private EWndType m_Type = EWndType.eConfirm;

	private UnityEngine.GameObject m_ObjOk = null;
	private UnityEngine.GameObject m_ObjNo = null;

	private void	Awake()
	{
		// Buttons are found by child name once here; both Set methods depend on them.
		m_ObjOk = transform.FindChild("Button_Yes").gameObject;
		m_ObjNo = transform.FindChild("Button_Cancel").gameObject;
	}
	
	private void	Start()
	{
	}
	
	private void	Update()
	{
	}
	
	//----------------------------------------------

	public void SetTypeConfirm()
	{
		if (m_Type == EWndType.eConfirm)
			return;

		m_Type = EWndType.eConfirm;
		// Two-button layout: OK at x -100 and Cancel shown at x +100, with y and z kept.
		m_ObjOk.transform.localPosition = new UnityEngine.Vector3(-100.0f, m_ObjOk.transform.localPosition.y, m_ObjOk.transform.localPosition.z);
		m_ObjNo.SetActive(true);
		m_ObjNo.transform.localPosition = new UnityEngine.Vector3(100.0f, m_ObjNo.transform.localPosition.y, m_ObjNo.transform.localPosition.z);
	}
	
	public void SetTypeAgree()
	{
		if (m_Type == EWndType.eAgree)
			return;
		
		m_Type = EWndType.eAgree;
		// One-button layout: OK centered at x 0 and Cancel hidden.
		m_ObjOk.transform.localPosition = new UnityEngine.Vector3(0.0f, m_ObjOk.transform.localPosition.y, m_ObjOk.transform.localPosition.z);
		m_ObjNo.SetActive(false);
	}
	
	public void SetText(string text)
	{
		// The label is looked up by name on each call.
		UILabel comp = transform.FindChild("Label").gameObject.GetComponent<UILabel>();
		comp.text = text;
	}
};
/// <summary>
/// アイテムアイコン用Atlasクラス
/// </summary>
public class ItemIconAtlas : BaseAtlas
{
	/// <summary>アイコンの大きさ(装備マークの中サイズは装備アイコン)</summary>
	public static class IconSizeType { public const int eNormalM = (int)ZALDENEX.Net.ServerDefine.PRESENT_TYPE_EQUIP; }
	/// <summary>
	/// Atlas file loaded by both Init overloads.
	/// </summary>
	const string ATLAS_FILE_NAME = "At_item_icon";
	/// <summary>
	/// Only the equipment branch of the private SetSprite invokes this, passing the atlas it just
	/// loaded.
	/// </summary>
	public Action<UIAtlas> DidLoad;

	public ItemIconAtlas(){}

	public void Init( Action didLoad = null )
	{
		this.Init(ELoadType.eItemIcon,
		          didLoad);
	}

	public void Init(ELoadType loadType, Action didLoad = null)
	{
		// The null check lets callers omit didLoad.
		base.Init(ATLAS_FILE_NAME, loadType, () => { 
			if(didLoad != null) didLoad(); 
		});
	}

	public void Dispose()
	{
		// m_Atlas belongs to the base class; after clearing it, SetSprite(sprite, name) passes a
		// null atlas on.
		m_Atlas = null;
		DidLoad = null;
	}

	/// <summary>
	/// Sprite名を返す
	/// </summary>
	public static string GetSpriteItemName(ZALDENEX.Net.ServerDefine itemType, int templateID)
	{
		return ItemIconAtlas.GetSpriteName(ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_DENIED, templateID);
	}

	/// <summary>
	/// Sprite名を返す
	/// </summary>
	public static string GetSpriteName(ZALDENEX.Net.ServerDefine presentType, int templateID, CardResourceDefine.ESpriteType spriteType = CardResourceDefine.ESpriteType.eIcon)
	{
		// Maps an item kind to a sprite name; kinds not listed give an empty string.
		switch (presentType)
		{
			case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_CONSTRAINT:	// カード
				// Only card sprites depend on spriteType.
				CardResourceData resourceData = CardResources.GetResourceData(templateID);
				return resourceData.GetSlicedName(spriteType);
			case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_DENIED:		// アビリティ
				int attriNo = 0;
				// Example: attribute 3 gives item_skillcocktail_03; other ids use a localized key
				// with the id as eight lowercase hex digits, so 255 gives TEX_ITEMICON_000000ff.
				if(IsAbilityItem(templateID,out attriNo))
					return "item_skillcocktail_" + attriNo.ToString("00");
				else
					return Localization.Localize("TEX_ITEMICON_" + templateID.ToString("x8"));
			case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_TRANSFER:	// ゴールド
				return "item_coin";
			case ZALDENEX.Net.ServerDefine.DLG_MAINTENANCE:			// ハントチケット
				return "item_huntticket_n";
			case ZALDENEX.Net.ServerDefine.NODLG_BOOT:				// ブースト石
				return "item_huntticket_s";
			case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_INT:			// 闘技場チケット
				return Localization.Localize("TEX_ITEMICON_ARENA");
			case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_ABI:			// アバター
				AvatarInfo avatarInfo = AvatarInfo.GetInfoByID(templateID);
				return avatarInfo.ThumbTexName;
			case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET:		// イベントチケット
				return "item_raremetal";
			case ZALDENEX.Net.ServerDefine.ITEM_TYPE_ABILITY_RESET:		// アビリティリセット
				return "item_bpup";
			case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EQUIP_LEVELUP_KIT:	// 装備レベルアップキット
				return "item_cardbinder";
			case ZALDENEX.Net.ServerDefine.MAX_CARD_ATTR:				// エンブレム
				return "item_medal";
			case ZALDENEX.Net.ServerDefine.PRESENT_TYPE_EQUIP:
				return GetEquipIconName(templateID);
			default:
				return string.Empty;
		}
	}

	/// <summary>
	/// Sprite名を返す
	/// </summary>
	public static string GetEquipIconName(int equipTempleteID)
	{
		// Empty when the equipment template is not found.
		ZALDENEX.Net.Tm_equip_list tm = ZALDENEXApp.SharedInstance.ParamManager.GetTmEquipList(equipTempleteID);
		if (tm == null)
			return string.Empty;
		
		return tm.icon_id;
	}

	/// <summary>
	/// アイコンをセットする
	/// </summary>
	public void SetSprite(UISprite sprite, string spriteName = "item_coin")
	{
		// Uses this instance's loaded atlas.
		this.SetSprite(sprite, m_Atlas, spriteName);
	}

	public void SetSprite(UISprite icon, UISprite card, int presentType, int templateID, EquipDefine.ESpriteType spriteType)
	{
		this.SetSprite(icon,card,presentType,templateID,(int)spriteType);
	}
	/// <summary>
	/// アイコンをセットする（装備にはカードを指定できない）
	/// </summary>
	public void SetSprite(UISprite icon, UISprite card, int presentType, int templateID,CardResourceDefine.ESpriteType spriteType = CardResourceDefine.ESpriteType.eIcon)
	{
		if(presentType == (int)ZALDENEX.Net.ServerDefine.PRESENT_TYPE_EQUIP)
		{
			this.SetSprite(icon,card,presentType,templateID,EquipDefine.ESpriteType.eIcon);
			return;
		}
		this.SetSprite(icon,card,presentType,templateID,(int)spriteType);
	}
	
	private void SetSprite(UISprite icon, UISprite card, int presentType, int templateID, int spriteType)
	{
		// ベースになるSpriteがアイコンのものでいい為、初期値として指定しておく。
		string spriteName = GetSpriteName((ZALDENEX.Net.ServerDefine)presentType, templateID);

		// Cards and equipment load atlases asynchronously, so their sprites are set in callbacks
		// that first check that the target widget still exists.
		switch ((ZALDENEX.Net.ServerDefine)presentType)
		{
			case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_CONSTRAINT:
				SetEnable(icon, false);
				
				// カードの場合は別のAtlasを使う
				spriteName = GetSpriteName((ZALDENEX.Net.ServerDefine)presentType, templateID,(CardResourceDefine.ESpriteType)spriteType);
				CardResourceData resourceData = CardResources.GetResourceData(templateID);
				ZALDENEXApp.SharedInstance.CardAssets.LoadCardAtlas((CardResourceDefine.ESpriteType)spriteType,resourceData.FileName, (UIAtlas atlas) =>
				                                               {
					if (card == null || card.gameObject == null) return;
					if (atlas == null) { SetEnable(card, false); return; }
					
					SetEnable(card, true);
					SetSprite(card, atlas, spriteName);
				});
				break;
			case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_DENIED:
			case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_TRANSFER:
			case ZALDENEX.Net.ServerDefine.DLG_MAINTENANCE:
			case ZALDENEX.Net.ServerDefine.NODLG_BOOT:
			case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_INT:
			case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET:
			case ZALDENEX.Net.ServerDefine.ITEM_TYPE_ABILITY_RESET:
			case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EQUIP_LEVELUP_KIT:
			case ZALDENEX.Net.ServerDefine.MAX_CARD_ATTR:
				SetEnable(icon, true);
				SetEnable(card, false);
				SetSprite(icon, spriteName);
				break;
			case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_ABI:	// アバター
				SetEnable(icon, false);
				SetEnable(card, true);
				// Avatars are drawn on the card widget through the character asset loader, with
				// the icon hidden.
				ZALDENEXApp.SharedInstance.CharaAssets.LoadIcon(card, spriteName);
				break;
			case ZALDENEX.Net.ServerDefine.PRESENT_TYPE_EQUIP:	// 装備
				// The equipment icon name from GetEquipIconName also serves as the name of the
				// atlas to load.
				ZALDENEXApp.SharedInstance.ItemIconAssets.LoadAtlas(spriteName, ELoadType.eEquipIcon, (UIAtlas atlas) =>
				{
					if (icon == null || icon.gameObject == null) return;

					if(atlas == null)
					{ 
						SetEnable(icon, false);
						return; 
					}
					
					// DidLoad fires before the sprite is set.
					if(DidLoad != null) DidLoad(atlas);
					
					string setSpriteName;
					// The login variant appends _login to the same sprite name.
					if(spriteType == (int)EquipDefine.ESpriteType.eLogin)
					{
						setSpriteName = spriteName + "_login";
					}
					else
					{
						setSpriteName = spriteName;
					}
					
					SetSprite(icon, atlas, setSpriteName);
					SetEnable(icon, true);
					SetEnable(card, false);
				});
				break;
			default:
				SetEnable(icon, false);
				SetEnable(card, false);
				break;
		}
	}

	/// <summary>
	/// アイコンをセットする
	/// </summary>
	public void SetSprite(UISprite icon, ZALDENEX.Net.ServerDefine itemType, int templateID)
	{

		switch (itemType)
		{
			case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET:
				this.SetSprite(icon, null, 5, templateID);
				break;
			default:
				this.SetSprite(icon, null, 2, templateID);
				break;
		}
	}
	
	/// <summary>
	/// アビリティアイテムかどうか
	/// </summary>
	private static bool IsAbilityItem(int templateId, out int attruibuteNo)
	{
		attruibuteNo = 0; //章管理時に属性数値として不整合が起こらないためにfalse時でも初期化しておく

		// An id that yields no cocktail, or a cocktail whose status is not ability, is not an
		// ability item.
		CocktailInfo cocktailInfo = CocktailInfo.CreateCocktail(templateId);
		if (cocktailInfo == null) return false;
		if (cocktailInfo.Status != CocktailDefine.EStatus.eAbility) return false;

		if (cocktailInfo.AttributeNo == -1) {
			//属性なし対応
			attruibuteNo = 8;
		} else {
			attruibuteNo = cocktailInfo.AttributeNo;
		}


		return true;
	}

	/// <summary>
	/// イベントチケット
	/// </summary>
	private static bool IsEventTicket(int templateId)
	{
		// Fetches the event hunt ticket item list and matches entries by template id.
		ZALDENEX.Net.Tm_item_list[] items = ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList(ZALDENEX.Net.ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET);
		
		foreach (ZALDENEX.Net.Tm_item_list item in items)
		{
			if (item.item_template_id == templateId) { return true; }
		}
		
		return false;
	}
}

/// <summary>
/// 写真のフレームのクラス
/// </summary>
public class PhotoFrame : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// The card in and out tweens and the backdrop fade-in all last this long; the fade-out takes
	/// 0.4 s.
	/// </summary>
	private const float MOVING_TIME = 0.3f;//カードの移動時間

	private UISprite m_originCard = null;//元々映っているカード
	private UnityEngine.GameObject m_cardObject = null;//カードのオブジェクト
	private UISprite m_BlackBoardSprite = null;//黒板のスプライト

	/// <summary>
	/// True from the start of either card tween until its position tween calls back; DispOffCard is
	/// ignored meanwhile.
	/// </summary>
	private bool m_inMoving = false;//移動中かどうか
	/// <summary>
	/// True from DispCard until the fade-out finishes.
	/// </summary>
	private bool m_isDisped = false;//表示が出ているかどうか

	/// <summary>
	/// Armed by DispCard so that DispOffCard runs once per shown card.
	/// </summary>
	private bool m_isEndCheckMoving = false;//移動が終わったのかどうか

	/// <summary>
	/// 黒板のオブジェクト
	/// </summary>
	[UnityEngine.SerializeField]
	private UnityEngine.GameObject m_BlackBoard = null;
	/// <summary>
	/// ダミーのオブジェクト
	/// </summary>
	[UnityEngine.SerializeField]
	private UnityEngine.GameObject m_DummyCard = null;

	/// <summary>
	/// ダミーのオブジェクトの元カード
	/// </summary>
	[UnityEngine.SerializeField]
	private UnityEngine.GameObject m_DummyOriginalCard = null;


	/// <summary>
	/// The backdrop starts inactive and fully transparent; m_BlackBoard must be assigned in the
	/// inspector.
	/// </summary>
	private void Awake()
	{
		m_BlackBoard.SetActive(false);
		m_BlackBoardSprite = m_BlackBoard.GetComponent<UISprite>();
		m_BlackBoardSprite.alpha = 0.0f;
	}

	/// <summary>
	/// カードを移動して表示をする
	/// </summary>
	public void DispCard(UISprite originCard)
	{

		m_BlackBoard.SetActive(true);

		m_BlackBoardSprite.alpha = 0.0f;

		

		m_inMoving = true;
		m_isDisped = true;

		m_originCard = originCard;

		//UIListに登録するためにオブジェクトを作る
		m_cardObject = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(m_originCard.gameObject);

		//カード変更UIの要素を無くす(循環参照バグの回避で)
		EditCardTex editCard = m_cardObject.GetComponent<EditCardTex>();
		if(editCard != null){
			editCard.enabled = false;
		}

		//大きさを変えるために大きくなりすぎる機能を無くす
		TweenScale tweenScale = m_cardObject.GetComponent<TweenScale>();
		if(tweenScale != null){
			tweenScale.enabled = false;
		}
		// The original stays in place but hidden while the clone moves; endOutMoving enables it
		// again.
		m_originCard.enabled = false;

		// Parenting to the original's parent first makes the copied localPosition mean the same
		// spot; moving it under this frame then keeps that world position while changing its local
		// coordinates.
		m_cardObject.transform.parent = m_originCard.transform.parent;
		m_cardObject.transform.localPosition = m_originCard.transform.localPosition;
		m_cardObject.transform.parent = this.transform;


		//カードの大きさも変更をしてあげる
		m_cardObject.transform.localScale = m_originCard.transform.localScale;


		//黒板のアルファ値変更
		TweenAlpha BlackBoardTween = m_BlackBoard.GetComponent<TweenAlpha>();
		// The backdrop fades in with no callback; only the card position tween signals
		// endInMoving.
		BlackBoardTween.from = 0.0f;
		BlackBoardTween.to = 1.0f;
		BlackBoardTween.delay = 0.0f;
		BlackBoardTween.duration = MOVING_TIME;
		BlackBoardTween.eventReceiver = null;
		BlackBoardTween.callWhenFinished = string.Empty;
		BlackBoardTween.Reset();
		BlackBoardTween.enabled = true;

		//カードの位置
		TweenPosition cardTweenObject = m_cardObject.AddComponent<TweenPosition>();
		// The card keeps its x and y but jumps to the dummy's z before moving.
		cardTweenObject.from = new UnityEngine.Vector3(m_cardObject.transform.localPosition.x, m_cardObject.transform.localPosition.y, m_DummyCard.transform.localPosition.z);
		cardTweenObject.to = m_DummyCard.transform.localPosition;
		cardTweenObject.delay = 0.0f;
		cardTweenObject.duration = MOVING_TIME;
		cardTweenObject.eventReceiver = this.gameObject;
		cardTweenObject.callWhenFinished = "endInMoving";


		//カードの大きさ
		TweenScale cardTweenScale = m_cardObject.AddComponent<TweenScale>();
		cardTweenScale.from = m_cardObject.transform.localScale;
		// The target scale swaps the dummy's x and y, while the rotation tween below turns the
		// card 90 degrees about z.
		cardTweenScale.to = new UnityEngine.Vector3(m_DummyCard.transform.localScale.y, m_DummyCard.transform.localScale.x, m_DummyCard.transform.localScale.z);
		cardTweenScale.delay = 0.0f;
		cardTweenScale.duration = MOVING_TIME;


		//カードの回転
		TweenRotation cardTweenRotation = m_cardObject.AddComponent<TweenRotation>();
		cardTweenRotation.from = UnityEngine.Vector3.zero;
		cardTweenRotation.to = new UnityEngine.Vector3(0.0f, 0.0f, 90.0f);
		cardTweenRotation.delay = 0.0f;
		cardTweenRotation.duration = MOVING_TIME;

		m_isEndCheckMoving = true;
	}

	/// <summary>
	/// 写真を消す
	/// </summary>
	public void DispOffCard()
	{

		if (m_inMoving)
		{
			return;
		}

		if (!m_isEndCheckMoving)
		{
			return;
		}
		
		// Marking moving and disarming here makes repeated calls during the return do nothing.
		m_inMoving = true;
		m_isEndCheckMoving = false;


		//黒板のアルファ値変更
		TweenAlpha BlackBoardTween = m_BlackBoard.GetComponent<TweenAlpha>();
		BlackBoardTween.from = 1.0f;
		BlackBoardTween.to = 0.0f;
		BlackBoardTween.delay = 0.0f;
		BlackBoardTween.duration = 0.4f;
		// The slower fade-out's callback clears m_isDisped, while the card's callback re-enables
		// the original.
		BlackBoardTween.eventReceiver = this.gameObject;
		BlackBoardTween.callWhenFinished = "endPhotoFrame";
		BlackBoardTween.Reset();
		BlackBoardTween.enabled = true;

		//カードの位置
		TweenPosition cardTweenObject = m_cardObject.AddComponent<TweenPosition>();
		cardTweenObject.from = m_cardObject.transform.localPosition;
		cardTweenObject.to = m_DummyOriginalCard.transform.localPosition;
		cardTweenObject.delay = 0.0f;
		cardTweenObject.duration = MOVING_TIME;
		cardTweenObject.eventReceiver = this.gameObject;
		cardTweenObject.callWhenFinished = "endOutMoving";


		//カードの大きさ
		TweenScale cardTweenScale = m_cardObject.AddComponent<TweenScale>();
		cardTweenScale.from = m_cardObject.transform.localScale;
		cardTweenScale.to = m_DummyOriginalCard.transform.localScale;
		cardTweenScale.delay = 0.0f;
		cardTweenScale.duration = MOVING_TIME;


		//カードの回転
		TweenRotation cardTweenRotation = m_cardObject.AddComponent<TweenRotation>();
		cardTweenRotation.from = new UnityEngine.Vector3(0.0f, 0.0f, 90.0f);
		cardTweenRotation.to = UnityEngine.Vector3.zero;
		cardTweenRotation.delay = 0.0f;
		cardTweenRotation.duration = MOVING_TIME;


		// Cleanup waits in the coroutine for both callbacks, since they finish at different times.
		StartCoroutine("WatchFinishMoving");
	}

	/// <summary>
	/// 表示がでているかどうか
	/// </summary>
	/// <returns><c>true</c> if this instance is disp; otherwise, <c>false</c>.</returns>
	public bool isDisp()
	{
		return m_isDisped;
	}

	private void Ontap()
	{
		DispOffCard();
	}

	/// <summary>
	/// 移動終わったよ
	/// </summary>
	private void endInMoving()
	{
		m_inMoving = false;
	}

	/// <summary>
	/// 移動終わったよ
	/// </summary>
	private void endOutMoving()
	{

		m_originCard.enabled = true;

		m_inMoving = false;
	}

	/// <summary>
	/// 表示終了
	/// </summary>
	private void endPhotoFrame()
	{
		m_isDisped = false;
	}

	/// <summary>
	/// ちゃんと移動終わったかどうかチェックして、終わったらオブジェクトを消す
	/// </summary>
	private System.Collections.IEnumerator WatchFinishMoving()
	{
		//呼ばれなかったらだめじゃん
		do {
			// Checks once per frame; the clone and backdrop stay until both the card return and
			// the fade-out have called back.
			yield return null;
		}while(m_inMoving || m_isDisped);

		//黒板を消す
		m_BlackBoard.SetActive(false);
		UnityEngine.MonoBehaviour.Destroy(m_cardObject);

		// The flag stays off after cleanup, so a further close does nothing until DispCard sets it
		// again.
		m_isEndCheckMoving = false;
	}
}
