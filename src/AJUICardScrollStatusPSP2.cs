/*
 * Lets a right-shoulder press on the card scroll's top cursors open a status screen's ability
 * black panel and move the current cursor onto its first ability button. A Cross press on an
 * ability cursor, or a tap on the panel, puts the remembered cursor back. Init and
 * DidOpenUIStatus_L (or InitForEmpower) must run first to hook the input events. m_prevCursor
 * holds the cursor to return to, and while it is null there is nothing to close. Closing runs a
 * coroutine on the status object that keeps LockInput true until the old cursor, the back-button
 * message and the hidden panel are all restored.
 */
using System.Collections;
using UnityEngine;


public class AJUICardScrollStatusPSP2 : MonoBehaviour
{
	private AJUICardScroll m_cardScrol;
	private MUIStatus m_uiStatus;
	private PSP2CursorBase m_prevCursor;

	public void Init( AJUICardScroll cardScrol )
	{
		m_cardScrol = cardScrol;
			
		m_cardScrol.SortAttributeButton.OnInputAnyEvent += DidPushTopCursorAnyKey;
		m_cardScrol.SortRareButton.OnInputAnyEvent += DidPushTopCursorAnyKey;
		m_cardScrol.CursorCard.OnInputAnyEvent += DidPushTopCursorAnyKey;
			
	}
		
	public void DidOpenUIStatus_L( MUIStatus ui )
	{
		m_uiStatus = ui;
		foreach( var a in m_uiStatus.DispAbilityButtons ) {
			a.Cursor.OnInputAnyEvent += DidPushAbilityCursorAnyKey;
		}
			
		m_uiStatus.DidTapBlackPanelEvent += DidTapAbilityBlackPanel;
		m_uiStatus.DidTapAbilityEvent += DidTapAbilityButton;
	}
	
	private bool DidPushTopCursorAnyKey( PSP2CursorBase cursor, PSP2KeyInput.ButtonName button )
	{
		// Ignored while the scroll is moving; when no scroll was set, as on the InitForEmpower
		// path, this check is skipped.
		if( m_cardScrol != null && m_cardScrol.IsIdlingScroll == false ) {
			return false;
		}
		
		// The panel only opens once a status screen has been registered and it uses ability info
		// buttons.
		if( m_uiStatus == null || m_uiStatus.IsUseAbilityInfoButtons == false ) {
			return false;
		}
		
		
		if (button != PSP2KeyInput.ButtonName.RightShoulder)
			return false;
		
		DispBlackPanel( m_uiStatus, cursor );
		return true;
	}
	
	private void DispBlackPanel( MUIStatus ui, PSP2CursorBase currentCursor )
	{
		// Remembered so ReturnCardProc can hand focus back to the cursor that opened the panel.
		m_prevCursor = currentCursor;
		// The back-button message stays off while the panel is shown, and ReturnCardProc turns it
		// back on.
		PSP2KeyInput.GetInfoBarBackBtnKeyMsg().enabled = false;
		
		// Index 0 is taken directly, so DispAbilityButtons must hold at least one button here.
		PSP2KeyInput.SetCurrentCursor( ui.DispAbilityButtons[0].Cursor );
		
		ui.SetDispBlackPanel( true );
	}
	
	private bool DidPushAbilityCursorAnyKey( PSP2CursorBase cursor, PSP2KeyInput.ButtonName button )
	{
		// Only Cross closes the panel; this handler returns false on every path, including the one
		// that closes it.
		if(button != PSP2KeyInput.ButtonName.Cross)
			return false;
		
		// 元に戻す
		DidTapAbilityBlackPanel();
		return false;
	}
	
	public void DidTapAbilityButton( MUIStatus ui, AbilityInfoBtn btn )
	{
		// A tap opens the panel only if it is not already showing, and it remembers whichever
		// cursor is current.
		if (!ui.BlackPanelRoot.activeSelf)
			DispBlackPanel(ui, PSP2KeyInput.CurrentCursor);
	}
	
	public void DidTapAbilityBlackPanel( MUIStatus ui = null )
	{
		// Returns early if no cursor was remembered, or if input is already locked once the
		// tutorial has ended, so a second close cannot start while one is in progress.
		if( m_prevCursor == null || ( TutorialMng.Inst.IsEnd && MCUIManager.SharedInstance.LockInput ) ) {
			return;
		}
		
		MCUIManager.SharedInstance.LockInput = true;
		
		// The coroutine runs on the status object, not on this component.
		m_uiStatus.StartCoroutine( ReturnCardProc() );
	}
		
	
	private IEnumerator ReturnCardProc() 
	{
		// Waits frame by frame until KeyButtonPush reads zero, meaning no button is held.
		while( PSP2KeyInput.KeyButtonPush != 0 ) {
			yield return null;	// ボタンが離されるまで待つ
		}
		
		PSP2KeyInput.SetCurrentCursor( m_prevCursor );
		m_prevCursor = null;
		// One frame passes between restoring the cursor and re-enabling the back message and
		// hiding the panel.
		yield return null;
		
		PSP2KeyInput.GetInfoBarBackBtnKeyMsg().enabled = true;
		m_uiStatus.SetDispBlackPanel( false );
		
		MCUIManager.SharedInstance.LockInput = false;
	}
	
	public void InitForEmpower()
	{
		m_uiStatus = FindObjectOfType<MUIStatus>();
		DidOpenUIStatus_L( m_uiStatus );
	}
	
	public void InitEmpowerListCursor( PSP2CursorBase cursor )
	{
		// Empower list cursors are hooked through the force event rather than OnInputAnyEvent.
		cursor.OnInputForceAnyEvent += DidPushTopCursorAnyKey;
	}
	
	public void InitForEmpowerEmpty( PSP2CursorBase emptyCursor )
	{
		emptyCursor.OnInputAnyEvent += DidPushTopCursorAnyKey;
	}
	
}
