using UnityEngine;

/// <summary>
/// NGUIのPOPUPLISTを禁止するスクリプト
/// </summary>
[RequireComponent(typeof(UIPopupList))]
public class UIPSP2PopupList : MonoBehaviour
{
	/// <summary>
	/// Removes only this marker component, not the UIPopupList it requires.
	/// </summary>
	void Start()
	{
		// 親切にも消してる
		Destroy(this);
	}
}
