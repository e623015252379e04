/// <summary>
/// ミッションの3Dボタン(扉・分岐・歩く)。マスのイベントに合わせて出すボタンを決め、押されたボタンを持つ。
/// </summary>
public class MUI3DBtnMng
{
	public enum EBtnType
	{
		eDoorL,		// 左の扉
		eDoorR,		// 右の扉
		eWalk,		// 歩く
		eJuncL,		// 分岐の左
		eJuncR,		// 分岐の右
		eMax,		// 押されていない
	}

	public enum EDir
	{
		eNone,
		eL,
		eR,
		eDoorL,
		eDoorR,
	}

	/// <summary>
	/// One flag per button type, indexed by EBtnType. eMax is the count, so it has no slot.
	/// </summary>
	private bool[] m_Valid = new bool[(int)EBtnType.eMax];
	private bool m_isEnable;

	/// <summary>押されたボタン(なければ eMax)</summary>
	public EBtnType PressBtn { get; private set; }

	public MUI3DBtnMng()
	{
		PressBtn = EBtnType.eMax;
	}

	/// <summary>
	/// イベントに合わせてボタンを出す。扉は dir 側の扉と歩く(option が1なら扉を飛ばして歩ける)、分岐は左右。
	/// </summary>
	public void SetBtnMode( MissionDefine.EMissionEvent evt, EDir dir, int option = 0 )
	{
		// Every button is cleared first, so each mode starts from none.
		System.Array.Clear( m_Valid, 0, m_Valid.Length );
		switch( evt )
		{
		case MissionDefine.EMissionEvent.eDoor:
			// eL and eDoorL both show the left door. For example, eDoor with dir eR and option 1
			// shows the right door and walk.
			m_Valid[(int)EBtnType.eDoorL] = ( dir == EDir.eL || dir == EDir.eDoorL );
			m_Valid[(int)EBtnType.eDoorR] = ( dir == EDir.eR || dir == EDir.eDoorR );
			m_Valid[(int)EBtnType.eWalk] = ( option == 1 );
			break;
		case MissionDefine.EMissionEvent.eJunction:
			m_Valid[(int)EBtnType.eJuncL] = true;
			m_Valid[(int)EBtnType.eJuncR] = true;
			break;
		default:
			// Any other event, eNone included, shows walk alone.
			m_Valid[(int)EBtnType.eWalk] = true;
			break;
		}
		// Setting a mode re-enables input and drops any earlier press.
		m_isEnable = true;
		ResetSelect();
	}

	/// <summary>コインで外れと分かった側の分岐を消す</summary>
	public void DisableJunction( bool isLeft )
	{
		// Only the flag is cleared; a press already recorded for that side stays in PressBtn.
		m_Valid[(int)( isLeft ? EBtnType.eJuncL : EBtnType.eJuncR )] = false;
	}

	/// <summary>ボタンが出ていて押せるか</summary>
	public bool IsDisp( EBtnType type )
	{
		return m_isEnable && m_Valid[(int)type];
	}

	/// <summary>操作の可否。止めたときは押されたボタンも消す(通信中に同じ選択を繰り返さない)</summary>
	public void SetEnable( bool enable )
	{
		m_isEnable = enable;
		if( !enable )
		{
			ResetSelect();
		}
	}

	public void ResetSelect()
	{
		PressBtn = EBtnType.eMax;
	}

	/// <summary>ボタンが押された(出ていないボタンと操作不可のときは無視)</summary>
	public void Press( EBtnType type )
	{
		// eMax is checked before indexing, because it would index past the array.
		if( m_isEnable && type != EBtnType.eMax && m_Valid[(int)type] )
		{
			PressBtn = type;
		}
	}
}
