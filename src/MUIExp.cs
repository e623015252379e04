/*
 * Creates a bare object that carries the exp and money values. Each frame it closes once the
 * timer's Update reports true, or on a tap when isTapClose is set. DidClose is then raised at most
 * once.
 */
using System;
using UnityEngine;

/// <summary>
/// 手に入れた経験値とお金の表示。一定時間かタップで閉じる。
/// </summary>
public class MUIExp : MonoBehaviour
{
	private const float DISP_TIME = 1.5f;

	private Timer m_Timer = new Timer( DISP_TIME );

	public event Action DidClose;
	public int Exp { get; private set; }
	public int Money { get; private set; }
	public bool isTapClose { get; private set; }

	public static MUIExp Open( int exp, int money, bool isTapClose )
	{
		MUIExp obj = new GameObject( "MUIExp" ).AddComponent<MUIExp>();
		obj.Exp = exp;
		obj.Money = money;
		obj.isTapClose = isTapClose;
		return obj;
	}

	void Update()
	{
		bool end = m_Timer.Update() || ( isTapClose && AppMng.Inst.InputMng.IsDown() );
		if( !end ) return;
		if( DidClose != null ) DidClose();
		// Cleared before destruction so the listeners are released along with the object.
		DidClose = null;
		Destroy( gameObject );
	}
}
