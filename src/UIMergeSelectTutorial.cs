/*
 * Shows the tutorial arrow overlay for the merge and deck edit buttons. Open reuses any instance
 * already in the scene, so repeated calls share one overlay. Its arrows start hidden and only
 * ValidMerge and ValidDeck turn them on.
 */
using UnityEngine;
using App;
using UI.Common;

public class UIMergeSelectTutorial : MonoBehaviour
{
	private bool m_Init = false;

	public static UIMergeSelectTutorial Open()
    {
		// 既に開いてる場合はそれを返す.
		UIMergeSelectTutorial win = GameObject.FindObjectOfType( typeof( UIMergeSelectTutorial ) ) as UIMergeSelectTutorial;
		if ( win != null)
			return win;

		GameObject headerObj = GameObject.Instantiate(MCSceneAssets.Load("Merge/UI/UI_Tutorial_Gousei_Select")) as GameObject;
		// The component is added to the "Anchor/Panel" child, where Init finds the two arrow icons
		// by name.
		UIMergeSelectTutorial script = headerObj.transform.FindChild("Anchor/Panel").gameObject.AddComponent<UIMergeSelectTutorial>();
		script.Init();

        return script;
    }


	GameObject m_IconMerge;
	GameObject m_IconDeck;
	public void Init()
	{
		if (m_Init)
			return;

		m_IconMerge = transform.FindChild("Icon_Triangle_ZombieKyoka").gameObject;
		m_IconDeck = transform.FindChild("Icon_Triangle_DeckEdit").gameObject;

		Invalid();

		m_Init = true;
	}

	public void Invalid()
	{
		m_IconMerge.SetActive(false);
		m_IconDeck.SetActive(false);
	}
	public void ValidMerge()
	{
		m_IconMerge.SetActive(true);
	}
	public void ValidDeck()
	{
		m_IconDeck.SetActive(true);
	}
}
