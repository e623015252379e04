/*
 * Base for one deck-edit screen mode. The constructor stores the mode kind and its screen object.
 * The first mode ever built creates the static edit context, and every later mode reuses that same
 * context. Update returns eRetModeTop to leave for the top screen, or eRetEmpty to keep running
 * this mode.
 */
using UnityEngine;

/// <summary>
/// デッキ編集画面の1モード(編集・詳細)。モード画面の GameObject と共有の編集状態を持ち、
/// シーンが Init → Start → 毎フレーム Update → Close の順に呼ぶ。戻るが押されたら isReturn。
/// </summary>
public abstract class IEditExecute
{
	public enum EExecType
	{
		eTypeEdit,
		eTypeDetail,
	}

	public enum EExecResult
	{
		eRetEmpty,		// このモードを続ける
		eRetModeTop,	// トップへ戻る
	}

	// 全モードで共有する編集状態
	public static DeckEditContext ExecContext { get; private set; }

	public EExecType ExecType { get; private set; }
	public bool isReturn { get; set; }
	protected GameObject ModeObject { get; private set; }

	protected IEditExecute( EExecType type, GameObject modeObj )
	{
		if( ExecContext == null )
		{
			ExecContext = new DeckEditContext();
		}
		ExecType = type;
		ModeObject = modeObj;
	}

	public abstract void Init();
	public abstract void Start();
	public abstract EExecResult Update( EventNoticer eventer );
	public abstract void Close();
}
