/// <summary>
/// Shows one system-window message on Init and reports completion once that window is no longer
/// displayed.
/// </summary>
public class MEDirHiddenEnd : IMEDirection
{
	public MEDirHiddenEnd( MissionUIManager uiMng ) : base( uiMng )
	{
	}

	protected override void Init()
	{
		this.UIMng.WndMng.SysWnd.Disp( "隠し通路はここまでのようだ", true );
	}

	protected override bool InnerUpdate()
	{
		return !this.UIMng.WndMng.SysWnd.IsDisp();
	}
}
