/// <summary>
/// Plays a junction message sequence on the system window. Init shows the first message,
/// InnerUpdate moves the step on once the window reports it is displayed, and FinalUpdate shows the
/// closing message and reports completion once the window is hidden. The isStart flag picks the
/// message pair (_01 and _03, or _00 and _02), and when true it also sets the inherited fade effect
/// to eTwist.
/// </summary>
public class MEDirBrunch : IMEDirection
{
	/// <summary>メインステップ</summary>
	enum EStep {
		eCoinAnim,
		eWaitCoinWnd,
		eWaitClose,
		eDispWnd,
		eClose, 
	}

	bool			m_isStart;
	/// <summary>
	/// Starts at eWaitClose, and DispWind sets it back there, so eCoinAnim and eWaitCoinWnd are
	/// entered only through SetCoinAnim and its close callback.
	/// </summary>
	EStep			m_Step			= EStep.eWaitClose;

	public MEDirBrunch( bool isStart, MissionUIManager uiMng ) : base( uiMng )
	{
		m_isStart	= isStart;

		if ( isStart ) {
			m_Fade	= EFadeEff.eTwist;
		}
	}

	protected override void Init()
	{
		// 初期化しちゃうとSystemWindのDisp時間が1frame伸びるから初期化そのままに。

		DispWind();
	}

	protected override bool InnerUpdate()
	{
		switch ( m_Step ) {
		case EStep.eCoinAnim	:
			break;
		case EStep.eWaitCoinWnd	:
			if ( UIMng.WndMng.SysWnd.IsDisp() ) {
				DispWind();
			}
			break;
		case EStep.eWaitClose	:
			if ( UIMng.WndMng.SysWnd.IsDisp() ) {
				// Relies on enum order: eWaitClose + 1 is eDispWnd, which is the step FinalUpdate
				// handles first.
				m_Step	+= 1;
				return false;
			}
			break;
		}

		return true;
	}

	protected override bool FinalUpdate()
	{
		switch ( m_Step ) {
		case EStep.eDispWnd	:
			DispFinalWnd();
			m_Step	+= 1;
			break;
		case EStep.eClose	:
			return !UIMng.WndMng.SysWnd.IsDisp();
		}

		return false;
	}

	void SetCoinAnim( int money, int exp )
	{
		m_Step	= MEDirBrunch.EStep.eCoinAnim;
		MUIExp obj = MUIExp.Open( exp, money, true );
		obj.DidClose += delegate {
			m_Step	= MEDirBrunch.EStep.eWaitCoinWnd;
		};
	}

	void DispWind()
	{
		if ( m_isStart ) {
			this.UIMng.WndMng.SysWnd.Disp( "MISSION_EVENTTYPE_JUNCTION_MESSAGE_01", true );//"道を右に曲がった"
		} else {
			this.UIMng.WndMng.SysWnd.Disp( "MISSION_EVENTTYPE_JUNCTION_MESSAGE_00", true );//"左に曲がった"
		}
		m_Step = EStep.eWaitClose;
	}

	void DispFinalWnd()
	{
		if ( m_isStart ) {
			this.UIMng.WndMng.SysWnd.Disp( "MISSION_EVENTTYPE_JUNCTION_MESSAGE_03", true );//"正しい道を逆に戻ると新しい道が出現した"
		} else {
			this.UIMng.WndMng.SysWnd.Disp( "MISSION_EVENTTYPE_JUNCTION_MESSAGE_02", true );//"正しい道を引き返した"
		}
	}
}
