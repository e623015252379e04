/*
 * Wraps the MUIAbilitySelect dialog. OpenDialog reports (false, 0) when the dialog is closed and
 * (true, chosen index) on OK, remembering the chosen name. DispLearnDialog closes the selector and
 * shows that name in a learned message, and DispCancelDialog shows a fixed message.
 */
using UnityEngine;

public class ZMEUIAbilitySelect 
{
	string			m_NewAbilityName	= string.Empty;
	
	public void
	Init()
	{
		m_NewAbilityName = string.Empty;
	}

	public void
	CloseDialog()
	{
		MUIAbilitySelect.Close();
	}

	public void
	OpenDialog(CardAbilityInfo newAbility, CardAbilityInfo cardAbility, System.Action<bool, int> didEnd)
	{
		MUIAbilitySelect uiDlg  = MUIAbilitySelect.Open(Camera.main, newAbility, cardAbility);
		uiDlg.DidClose  += (bool isNewAbility) => {
			didEnd(false, 0);
		};
		uiDlg.DidOk 	+= (bool isNewAbility, ZMRAbilityIdx ability) => {
			m_NewAbilityName = ability.AbilityName;
			didEnd(true, ability.AbilityIdx);
		};
	}
	
	public void
	DispLearnDialog(System.Action didEnd) {
		MUIAbilitySelect.Close();
		string name = m_NewAbilityName;
		int end;
		// The name is cut at the first full-width parenthesis, or failing that an ASCII one, so
		// "Fire Slash(Lv2)" becomes "Fire Slash"; the Substring length works out to end.
		end = name.IndexOf("（");
		if(end != -1) {
			name = name.Substring(0, name.Length - (name.Length - end));
		}else {
			end = name.IndexOf("(");
			if(end != -1) {
				name = name.Substring(0, name.Length - (name.Length - end));
			}
		}
		
		SoundMng.Inst.SE.Play(SoundDefine.SE.SND3008);
		Dialog_SystemOk dialog = Dialog_SystemOk.Open("SYSTEMPOP_DEDMAN_MIX_03", true, true, true);
		dialog.Format(new object[]{name});
		dialog.DidOk	+= () => {
			dialog.Dispose();
			didEnd();
		};
	}
	
	public void
	DispCancelDialog() {
		Dialog_SystemOk dialog = Dialog_SystemOk.Open("SYSTEMPOP_DEDMAN_MIX_05", true, true, true);
		dialog.DidOk	+= () => {
			dialog.Dispose();
		};
	}
}
