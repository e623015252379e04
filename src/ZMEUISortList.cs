// ソートステータスのメッセージ
public class ZMESendSortMessage {

	// メンバ変数

	// ソートId
	private int m_SortIdx = 0;

	// ソート文言
	private string m_SortLabel = string.Empty;

	// コンストラクタ
	public ZMESendSortMessage(int sortIdx, string text) {
		// The id and label are fixed here; the property setters ignore any assigned value.
		m_SortIdx	= sortIdx;
		m_SortLabel = text;
	}

	// プロパティ
	public int SortIdx { 
		get { return m_SortIdx; }
		set { /* None */ }
	}
	public string SortLabel { 
		get { return m_SortLabel; }
		set { /* None */ }
	}

	// 文字列が入っていればSelected
	public bool isSelected {
		// An empty label means not selected, so the placeholders Init creates start unselected
		// with id 0.
		get { return ( m_SortLabel != string.Empty ); }
		set { /* None */ }
	}
}

// クラス
public class ZMEUISortList{

	// メンバ変数

	// ソートの種類（動的)
	public enum ESortType{
		/// <summary>
		/// These values double as indexes into m_SortBtnId, whose two slots hold eStatus and
		/// eAttribute.
		/// </summary>
		eStatus		= 0,
		eAttribute	= 1,
		eNum		= 2,
	}

	// ソートの種類(完成系）
	private ZMESendSortMessage[] m_SortBtnId = null;

	// 現在のソート
	private ESortType m_ActiveType = ESortType.eStatus;

	// 現在のソート、ソートの基準
	public CardSort.ESortOrder SortOrder{	get{ return (CardSort.ESortOrder) m_SortBtnId[(int)ESortType.eStatus].SortIdx; } 	set{ /* None */ } }
	/// <summary>
	/// Both properties cast the id stored in their slot to the card-sort enums. Init must run
	/// first, or m_SortBtnId is null.
	/// </summary>
	public CardSort.ESortAttr SortAttribute{ get{ return (CardSort.ESortAttr) m_SortBtnId[(int)ESortType.eAttribute].SortIdx; } set{ /* None */ } }

	// 初期化
	public void Init() {
		// 枠組みの作成
		m_SortBtnId = new ZMESendSortMessage[2] { new ZMESendSortMessage(0, string.Empty), new ZMESendSortMessage(0, string.Empty) };

		// 初期状態では非表示
		SetDisp(false);
	}

	// ステータス同時設定(表示有無)
	public void SetDisp(bool disp) {
		// Showing both leaves eAttribute active, because it is set last. Hiding changes nothing.
		SetDisp(disp, ESortType.eStatus);
		SetDisp(disp, ESortType.eAttribute);
	}
	
	// ステータス同時設定（タイプ別 + 表示有無）
	public void SetDisp(bool disp, ESortType type) {

		// 非表示の場合何も行わず帰る。
		if (!disp) { return; }

		// ソート表示を行う場合、現在アクティブなタイプを変更
		m_ActiveType = type;
	}

	// ソート内容の変更
	public void SetSortListIdx(ZMESendSortMessage sortVal) {
		// Replaces the message in the slot of the active type, which is chosen by the last SetDisp
		// call with true.
		m_SortBtnId[(int)m_ActiveType] = sortVal;
	}
	
	// ソート内容の変更
	public void SetSortListIdx(ESortType type, ZMESendSortMessage sortVal) {
		m_SortBtnId[(int)type] = sortVal;
	}
	
	// ソートの文言を取得する
	public string GetSelectedSortText( ESortType type ) {
		return m_SortBtnId[(int)type].SortLabel;
	}

	// 選択されているか
	public bool isSelected( ESortType type ) {
		return m_SortBtnId[(int)type].isSelected;
	}
}
