/*
 * Creates at most one stage-gimmick helper, chosen by the stage id given to Init, and routes
 * display, button and card-get calls to whichever exists, so callers need no stage checks of their
 * own. It also owns the flame bullet display and a one-second get animation whose end calls
 * SceneHunt.StartGimmick. Init must run first: it builds the helper and leaves everything hidden.
 */
using UnityEngine;

/// <summary>
/// ハントのギミックUI管理。ステージギミックごとのUI (地下鉄・脱獄・カジノ・スタジアム) と、
/// 取得したフレイムの表示を持つ。
/// </summary>
public class UIGimmickMng : MonoBehaviour
{
	private const float GET_ANIM_TIME = 1.0f;		// ギミック取得演出の時間

	[SerializeField] private GameObject m_FlameUI = null;		// フレイム中の弾表示
	[SerializeField] private GameObject m_GetAnim = null;		// ギミック取得演出

	private HuntDefine.EStage m_Stage;
	private UIGimmickPrison m_Prison = null;
	private float m_AnimTime = 0f;

	public bool IsInitEnd { get; private set; }
	public UIGimmickMetroEx MetroEx { get; private set; }
	public UIGimmickCasino Casino { get; private set; }
	public UIGimmickBallPark BallPark { get; private set; }

	public void Init( int stageGimmick, UIMng uimng )
	{
		m_Stage = (HuntDefine.EStage)stageGimmick;
		// Stages other than these four leave all helpers null, and every routing method then does
		// nothing for them.
		switch( m_Stage ) {
		case HuntDefine.EStage.eCasino:		Casino = new UIGimmickCasino( uimng );		break;
		case HuntDefine.EStage.eBallPark:	BallPark = new UIGimmickBallPark( uimng );	break;
		case HuntDefine.EStage.ePrison:		m_Prison = UIGimmickPrison.Create( uimng );	break;
		case HuntDefine.EStage.eMetroEx:	MetroEx = UIGimmickMetroEx.Create( uimng );	break;
		}
		if( m_GetAnim != null ) m_GetAnim.SetActive( false );
		SetDisp( false, false );
		IsInitEnd = true;
	}

	/// <summary>isStage: ステージギミックのUI / それ以外はフレイムの弾表示</summary>
	public void SetDisp( bool disp, bool isStage )
	{
		// The isStage flag picks which group changes, either the stage helpers or the flame UI,
		// never both in one call.
		if( isStage ) {
			if( MetroEx != null ) MetroEx.SetDisplay( disp );
			if( m_Prison != null ) m_Prison.SetDisplay( disp );
		} else if( m_FlameUI != null ) {
			m_FlameUI.SetActive( disp );
		}
	}

	public void InVisible()
	{
		if( MetroEx != null ) MetroEx.InVisible();
		if( m_Prison != null ) m_Prison.SetDisplay( false );
	}

	public void SetEnableButton( bool on, bool isDamage )
	{
		if( MetroEx != null ) MetroEx.Button.SetGrenadeButton( on, isDamage );
		if( m_Prison != null ) m_Prison.SetEnableButton( on );
	}

	/// <summary>カード獲得時のステージギミック (地下鉄・カジノは SceneHunt が直接呼ぶ)</summary>
	public void ExecGimmick( HuntDefine.EStage stage, HuntCardInfo info )
	{
		switch( stage ) {
		case HuntDefine.EStage.ePrison:
			if( m_Prison != null ) m_Prison.OnCardGet( info );
			break;
		// The carrier stage has no helper; its lot win is only recorded.
		case HuntDefine.EStage.eCarrier:
			// 救援物資のくじに当たったカード
			if( info.ExtendLotIndex >= 0 ) GameMng.Inst.QuestMng.HuntQuestMng.Add_LotIndex( info.Index );
			break;
		case HuntDefine.EStage.eBallPark:
			if( BallPark != null ) BallPark.Play( info );
			break;
		}
	}

	/// <summary>ギミック取得演出。終わるとフレイム開始 (SceneHunt.StartGimmick)</summary>
	public void PlayAnim()
	{
		m_AnimTime = GET_ANIM_TIME;
		if( m_GetAnim != null ) m_GetAnim.SetActive( true );
	}

	public bool IsPlaying()
	{
		return m_AnimTime > 0f;
	}

	private void Update()
	{
		if( m_AnimTime <= 0f ) return;
		m_AnimTime -= AppMng.DeltaTime;
		// Reaching zero hides the animation and starts the gimmick once; on later frames the early
		// return keeps it from firing again.
		if( m_AnimTime > 0f ) return;
		if( m_GetAnim != null ) m_GetAnim.SetActive( false );
		SceneHunt.SharedInstance.StartGimmick();
	}
}
