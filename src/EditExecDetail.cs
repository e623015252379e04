/*
 * Shows the card detail panel on the mode object for the context's card while this step runs. It
 * hides the panel on close and asks to go back to the mode top once isReturn is set.
 */
using UnityEngine;

public class EditExecDetail : IEditExecute
{
    public EditExecDetail( GameObject modeObj ) : base( EExecType.eTypeDetail, modeObj ) {}

    public override void Init()
    {
    }

    public override void Start()
    {
		CardDetail lCardDetail = ModeObject.GetComponent<CardDetail>();
		
		// 表示をオンにする.
		lCardDetail.SetDisp(true);
		lCardDetail.SetCard(ExecContext.DetailCard);
		
		InputMng.IsButtonPressed = false;
	}

    public override EExecResult Update(EventNoticer eventer)
    {
        if( isReturn == true ) {
            return EExecResult.eRetModeTop;
        }

        return EExecResult.eRetEmpty;
    }

    public override void Close()
    {
		CardDetail lCardDetail = ModeObject.GetComponent<CardDetail>();

		// 表示をオフる.
		lCardDetail.SetDisp( false );
    }
}
