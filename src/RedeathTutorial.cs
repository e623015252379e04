/*
 * Open attaches this component to a fixed UI object, and it reads the saved redeath tutorial flag
 * once. Update then drives a small step machine: if the flag was already set it calls DidEnd,
 * otherwise it opens event stage 41216 in auto-close mode and calls DidEnd once that stage reports
 * closed. The flag itself is written only by SaveRedeathTutorialFlag.
 */
using UnityEngine;
using System;
using ZALDENEX;
using ZALDENEX.Net;

public class RedeathTutorial : MonoBehaviour
{
	enum EStep
	{
		eWait,
		eTutorial,
		eEnd,
	}
	
	public Action DidEnd;
	
	public bool IsEndTutorial	{get; private set;}
	private bool				m_Init;
	private EStep 				m_Step = EStep.eTutorial;

	public static void
	SaveRedeathTutorialFlag()
	{
		ZALDENEXApp.SharedInstance.LocalData.Tutorial.SetFlag(ETutorial.eRedeath);
		ZALDENEXApp.SharedInstance.LocalData.WriteToTutorialData();
	}

	public static RedeathTutorial
	Open()
	{
		RedeathTutorial inst = GameObject.Find("UI_ZombieMergeEmpower/Camera/Anchor/ZMEtutorial").
												AddComponent<RedeathTutorial>();
		inst.Init();
		return inst;
	}
	
	public void
	Dispose()
	{
		DidEnd	= null;
		RedeathTutorial inst = FindObjectOfType(typeof(RedeathTutorial)) as RedeathTutorial;
		Destroy(inst);
	}
	
	private void
	Start()
	{
		Init();
	}
	
	private void
	Update()
	{
		if(m_Init == false)
		{
			return;
		}
		
		switch(m_Step)
		{
		case EStep.eWait:
			break;
			
		case EStep.eTutorial:
			if(IsEndTutorial)
			{
				DidEnd();
				return;
			}
			EventStage.Inst.Open(41216, EventStage.ECloseMode.eAuto);
			m_Step	= EStep.eEnd;
			break;

		case EStep.eEnd:
			if(EventStage.Inst.IsClose())
			{
				DidEnd();
				m_Step = EStep.eWait;
			}
			break;
		}
	}
	
	private void
	Init()
	{
		// Open and Start both call Init, and this guard limits the flag read to the first call.
		if(m_Init)
		{
			return;
		}
		IsEndTutorial = ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag(ETutorial.eRedeath);
		m_Init = true;
	}
}
