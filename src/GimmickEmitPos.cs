/*
 * Marker on an emit-position object that records which gimmick the position is assigned to and
 * whether it is blocked. GimmickEmitter sets Gimmick, and GetGimmickPosition only picks positions
 * whose IsInvalid is false.
 */
using UnityEngine;

//===========================================
// ギミック射出ポジションオブジェクト処理
//===========================================
public class GimmickEmitPos : MonoBehaviour 
{
	#region プロパティ
	public GimmickEmitter.EGimmick Gimmick {
		get;
		set;
	}
	
	public bool IsInvalid {
		get;
		private set;
	}
	#endregion
	#region PublicMethod
	public void SetValidPos()
	{
		IsInvalid = false;
	}
	
	public void SetInValidPos()
	{
		IsInvalid = true;
	}
	#endregion
	
	#region UnityMonoBehaviour methods
	private void Start()
	{
		Gimmick = GimmickEmitter.EGimmick.eNone;
	}
	
	private void Update()
	{
	}
	#endregion
}
