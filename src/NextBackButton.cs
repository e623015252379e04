/*
 * Shows either the Next child or the Back child of this object and forwards presses to an action
 * set by the caller.
 */
using UnityEngine;
using System;

public class NextBackButton : MonoBehaviour {

	public enum ButtonMode{
		Next,
		Back,
	}

	private ButtonMode mode = ButtonMode.Back;
	public ButtonMode Mode{
		get{return mode;}
		// Exactly one of Text_Next25 and Text_Back25 is left active. The default Back takes effect
		// only once Mode is set.
		set{
			mode = value;
			switch(mode){
			case ButtonMode.Next:	NextButton.SetActive(true);  BackButton.SetActive(false);	break;
			case ButtonMode.Back:	BackButton.SetActive(true);  NextButton.SetActive(false);	break;
			}
		}
	}

	public Action OnEnterAction;

	/// <summary>
	/// Children are looked up by name on first use and cached.
	/// </summary>
	private Transform myTransform; Transform MyTransform{
		get{
			if(myTransform == null){
				myTransform = transform;
			}
			return myTransform;
		}
	}

	private GameObject nextButton; GameObject NextButton{
		get{
			if(nextButton == null){
				nextButton = MyTransform.Find("Text_Next25").gameObject;
			}
			return nextButton;
		}
	}

	private GameObject backButton; GameObject BackButton{
		get{
			if(backButton == null){
				backButton = MyTransform.Find("Text_Back25").gameObject;
			}
			return backButton;
		}
	}

	void Start () {
	
	}

	void Update () {
	
	}

	public void OnEnter(){
		// With no action set, a press is ignored.
		if(OnEnterAction == null) return;
		OnEnterAction();
	}
}
