/*
 * Exposes a 3D direction object assigned in the inspector and forwards Init to it.
 */
using UnityEngine;

/// <summary>
/// ミッションの演出(3D演出)の置き場
/// </summary>
public class MUIEffectMng : MonoBehaviour
{
	[SerializeField] private MUIDirection3D m_Dir3DMng;

	public MUIDirection3D Dir3DMng { get { return m_Dir3DMng; } }

	public void Init()
	{
		m_Dir3DMng.Init();
	}
}
