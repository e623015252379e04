/*
 * Steps from appear to show to end on a timer in Update, calling didAppear once when the appear
 * time passes. In the end step it latches any mouse-up or finished touch, and OnClick does the
 * same. The caller polls IsEnd and IsTouchUp and calls Stop to hide the card. Play resets the
 * timer, latch and step, so one instance serves every card.
 */
using UnityEngine;

/// <summary>
/// カード獲得演出のカード本体。出てきたら通知し、表示し終わった後のタッチで閉じる。
/// ゲームはポーズ中なので AppMng.DeltaTime で進む。
/// </summary>
public class UICardAnim : MonoBehaviour
{
	private const float APPEAR_TIME = 0.5f;		// 出てくるまで
	private const float SHOW_TIME = 1.0f;		// 見せる時間 (この間はタッチを受けない)

	private enum EStep { eNone, eAppear, eShow, eEnd }

	private UILabel m_Name;
	private Transform m_New;
	private Transform m_Equip;
	private EStep m_Step = EStep.eNone;
	private float m_Time;
	private bool m_IsTouchUp;
	private System.Action m_DidAppear;

	public void Init()
	{
		m_Name = GetComponentInChildren<UILabel>( true );
		m_New = transform.Find( "New" );
		m_Equip = transform.Find( "Equip" );
		Stop();
	}

	public void Play( int baseCardID, bool isNew, bool isEquipped, System.Action didAppear )
	{
		gameObject.SetActive( true );
		if( m_Name != null ) m_Name.text = LocalizeName.CardName( baseCardID );
		if( m_New != null ) m_New.gameObject.SetActive( isNew );
		if( m_Equip != null ) m_Equip.gameObject.SetActive( isEquipped );
		m_DidAppear = didAppear;
		m_IsTouchUp = false;
		m_Time = 0f;
		m_Step = EStep.eAppear;
	}

	public void Stop()
	{
		m_Step = EStep.eNone;
		m_IsTouchUp = false;
		gameObject.SetActive( false );
	}

	public bool IsEnd()
	{
		return m_Step == EStep.eEnd;
	}

	public bool IsTouchUp()
	{
		return m_IsTouchUp;
	}

	/// <summary>カードへのタップ (UICamera) も画面タッチと同じく閉じる</summary>
	private void OnClick()
	{
		if( m_Step == EStep.eEnd ) m_IsTouchUp = true;
	}

	private void Update()
	{
		// The timer runs in every step, but only eAppear and eShow read it.
		m_Time += AppMng.DeltaTime;
		switch( m_Step ) {
		case EStep.eAppear:
			if( m_Time < APPEAR_TIME ) break;
			// Reset so SHOW_TIME counts from the appearance; the card reaches eEnd about 1.5 s
			// after Play.
			m_Time = 0f;
			m_Step = EStep.eShow;
			if( m_DidAppear != null ) m_DidAppear();
			// Cleared so the callback fires only once per Play.
			m_DidAppear = null;
			break;
		case EStep.eShow:
			if( m_Time >= SHOW_TIME ) m_Step = EStep.eEnd;
			break;
		case EStep.eEnd:
			if( Input.GetMouseButtonUp( 0 ) ) m_IsTouchUp = true;
			for( int i = 0; i < Input.touchCount; i++ ) {
				if( Input.GetTouch( i ).phase == TouchPhase.Ended ) m_IsTouchUp = true;
			}
			break;
		}
	}
}
