/*
 * Manages three card-action buttons: merge, transfer and empower. SetDispCardBtn shows or hides
 * them by moving their y to -190 or -1000. SetEnableCardBtn and SetEnableBtnTutorial enable them
 * from the card's state or the tutorial step, and the press callbacks track whether one is held.
 * Init must run before the enable methods, since it caches the UIButton arrays they loop over. A
 * fade tween, if present, calls OnFinishedAnim when it ends.
 */
using UnityEngine;

public class ZMEUIButton : MCView
{
	enum EMode
	{
		eFadeIn,
		eFadeOut,
	}
	/// <summary>
	/// new EMode() is the enum's zero value, eFadeIn.
	/// </summary>
	private EMode			m_Mode	= new EMode();

	private	TweenAlpha		m_Ta;
	public GameObject		m_Button_Merge;
	public GameObject		m_Button_Trans;
	public GameObject		m_Button_Empower;

	private UIButton[]		m_UIButton_Merge;
	private UIButton[]		m_UIButton_Trans;
	private UIButton[]		m_UIButton_Empower;
	
	public bool
	IsButtonPress
	{
		// Clears a stale true once all three button objects are inactive; moving them off-screen
		// with SetDispCardBtn does not count.
		get
		{
			if(m_Button_Merge.activeSelf == false
			   && m_Button_Trans.activeSelf == false
			   && m_Button_Empower.activeSelf == false)
			{
				m_IsButtonPress = false;
			}
			return m_IsButtonPress;
		}
	}
	
	private bool m_IsButtonPress = false;

	[SerializeField]
	private GameObject m_TutorialBatch;
	
	public void
	Init()
	{
		InitInternalButton();
		m_UIButton_Merge	= m_Button_Merge.GetComponents<UIButton>();
		m_UIButton_Trans	= m_Button_Trans.GetComponents<UIButton>();
		m_UIButton_Empower	= m_Button_Empower.GetComponents<UIButton>();

		m_Ta	= gameObject.GetComponent<TweenAlpha>();
		if (m_Ta != null)
		{
			// from and to are both 1, so alpha stays at 1, and the tween starts disabled.
			m_Ta.from	= 1f;
			m_Ta.to		= 1f;
			m_Ta.duration	= 0.2f;
			m_Ta.method		= UITweener.Method.EaseIn;
			m_Ta.eventReceiver		= gameObject;
			m_Ta.callWhenFinished	= "OnFinishedAnim";
			m_Ta.enabled			= false;
		}
		
		// Buttons start off-screen.
		SetDispCardBtn(false);
	}
	
	public void
	SetDisplay(bool disp)
	{
		gameObject.SetActive(disp);
	}
	
	/// <summary>
	/// Hidden: all three go to y -1000. Shown with isAddReDeathPoint: transfer goes to -190, merge
	/// to -1000, and the tutorial badge is on only while the redeath tutorial flag is unset. Shown
	/// otherwise: merge goes to -190 and transfer to -1000. Empower just follows disp. x and z are
	/// kept, and the badge is left as is outside the redeath case.
	/// </summary>
	public void
	SetDispCardBtn(bool disp, bool isAddReDeathPoint=false)
	{
		Vector3 v;
		if(disp == false)
		{
			v	= m_Button_Merge.transform.localPosition;
			m_Button_Merge.transform.localPosition = new Vector3(v.x, -1000, v.z);
			v	= m_Button_Trans.transform.localPosition;
			m_Button_Trans.transform.localPosition = new Vector3(v.x, -1000, v.z);
		}else if(isAddReDeathPoint)
		{
			v	= m_Button_Merge.transform.localPosition;
			m_Button_Merge.transform.localPosition = new Vector3(v.x, -1000, v.z);
			v	= m_Button_Trans.transform.localPosition;
			m_Button_Trans.transform.localPosition = new Vector3(v.x, -190, v.z);
			if(ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag(ZALDENEX.ETutorial.eRedeath))
			{
				m_TutorialBatch.SetActive(false);
			}else
			{
				m_TutorialBatch.SetActive(true);
			}
		}else
		{
			v	= m_Button_Merge.transform.localPosition;
			m_Button_Merge.transform.localPosition = new Vector3(v.x, -190, v.z);
			v	= m_Button_Trans.transform.localPosition;
			m_Button_Trans.transform.localPosition = new Vector3(v.x, -1000, v.z);
		}
		
		if(disp == false)
		{
			v	= m_Button_Empower.transform.localPosition;
			m_Button_Empower.transform.localPosition = new Vector3(v.x, -1000, v.z);
		}else
		{
			v	= m_Button_Empower.transform.localPosition;
			m_Button_Empower.transform.localPosition = new Vector3(v.x, -190, v.z);
		}
	}
	
	/// <summary>
	/// Transfer is enabled only for a card that is a valid base and can add redeath points, and in
	/// that case merge is off. Otherwise merge is on unless the level is maxed, with transfer off.
	/// Example: IsDisableFusionBase true with IsAddReDeathPoint true falls to the else branch, so
	/// merge is enabled if the level is not max. Empower is on unless isMaxEmpowered.
	/// </summary>
	public void
	SetEnableCardBtn(MergeCardInfo info)
	{
		// 無効な基本カード以外のドラゴンガール
		if(info.IsDisableFusionBase == false && info.IsAddReDeathPoint == true)
		{
			foreach(var btn in m_UIButton_Merge)
			{
				btn.isEnabled = false;
				btn.UpdateColor(false, true);
			}
			foreach(var btn in m_UIButton_Trans)
			{
				btn.isEnabled = true;
				btn.UpdateColor(true, true);
			}
		}else
		{
			if(info.IsLevelMax)
			{
				foreach(var btn in m_UIButton_Merge)
				{
					btn.isEnabled = false;
					btn.UpdateColor(false, true);
				}
				foreach(var btn in m_UIButton_Trans)
				{
					btn.isEnabled = false;
					btn.UpdateColor(false, true);
				}
			}else
			{
				foreach(var btn in m_UIButton_Merge)
				{
					btn.isEnabled = true;
					btn.UpdateColor(true, true);
				}
				foreach(var btn in m_UIButton_Trans)
				{
					btn.isEnabled = false;
					btn.UpdateColor(false, true);
				}
			}
		}

		if(info.isMaxEmpowered == true)	// 戦力強化回数がマックス
		{
			foreach(var btn in m_UIButton_Empower)
			{
				btn.isEnabled = false;
				btn.UpdateColor(false, true);
			}
		}else
		{
			foreach(var btn in m_UIButton_Empower)
			{
				btn.isEnabled = true;
				btn.UpdateColor(true, true);
			}
		}
	}
	// チュートリアル時のボタンの有無を設定する関数
	public void
	SetEnableBtnTutorial(MergeCardInfo info)
	{
		// Only eSacrificeSelect can enable merge and only eCocktailExec can enable empower, each
		// just when the rank as int exceeds 1. Transfer is always off, and any other step turns
		// all three off. Example: rank 1 at eSacrificeSelect leaves all three disabled.
		switch((TutorialDefine.ETutorialEvent)TutorialMng.Inst.Merge.TutorialStep)
		{
		case TutorialDefine.ETutorialEvent.eSacrificeSelect:
			// 合成ボタン表示
			foreach(var btn in m_UIButton_Merge)
			{
				btn.isEnabled = ((int)info.Rank > 1);
				btn.UpdateColor(((int)info.Rank > 1), false);
			}
			foreach(var btn in m_UIButton_Trans)
			{
				btn.isEnabled = false;
				btn.UpdateColor(false, false);
			}
			foreach(var btn in m_UIButton_Empower)
			{
				btn.isEnabled = false;
				btn.UpdateColor(false, false);
			}
			break;
		case TutorialDefine.ETutorialEvent.eCocktailExec:
			// 戦力強化ボタン表示
			foreach(var btn in m_UIButton_Merge)
			{
				btn.isEnabled = false;
				btn.UpdateColor(false, false);
			}
			foreach(var btn in m_UIButton_Trans)
			{
				btn.isEnabled = false;
				btn.UpdateColor(false, false);
			}
			foreach(var btn in m_UIButton_Empower)
			{
				btn.isEnabled = ((int)info.Rank > 1);
				btn.UpdateColor(((int)info.Rank > 1), false);
			}			
			break;
		default:
			foreach(var btn in m_UIButton_Merge)
			{
				btn.isEnabled = false;
				btn.UpdateColor(false, false);
			}
			foreach(var btn in m_UIButton_Trans)
			{
				btn.isEnabled = false;
				btn.UpdateColor(false, false);
			}
			foreach(var btn in m_UIButton_Empower)
			{
				btn.isEnabled = false;
				btn.UpdateColor(false, false);
			}
			break;
		}

	}
	
	private void
	Start()
	{
	}
	
	private void
	Update()
	{
	}
	
	/// <summary>
	/// Called by name through the tween's callWhenFinished; fade-out deactivates all three, so
	/// IsButtonPress reads false afterwards.
	/// </summary>
	private void
	OnFinishedAnim()
	{
		switch(m_Mode)
		{
		case EMode.eFadeIn:
			break;
			
		case EMode.eFadeOut:
			m_Button_Merge.SetActive(false);
			m_Button_Trans.SetActive(false);
			m_Button_Empower.SetActive(false);
			break;
		}
	}
	
	/// <summary>
	/// Any release clears the shared flag, even if another button is still held.
	/// </summary>
	private void
	OnMergePress()
	{
		m_IsButtonPress = true;
	}
	
	private void
	OnMergeRelease()
	{
		m_IsButtonPress = false;
	}
	
	private void
	OnTransferPress()
	{
		m_IsButtonPress = true;
	}
	
	private void
	OnTransferRelease()
	{
		m_IsButtonPress = false;
	}

	private void
	OnEmPowerPress()
	{
		m_IsButtonPress = true;
	}
	
	private void
	OnEmPowerRelease()
	{
		m_IsButtonPress = false;
	}
}
