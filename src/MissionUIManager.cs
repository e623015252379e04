/*
 * Holds the mission screen's UI state objects and turns 3D button taps into presses. Awake creates
 * the state holders and one GameObject per button type, each of which forwards taps to OnTapBtn3D.
 * Each frame, Update ticks the system message and shows or hides every button object according to
 * the button manager's display flag. The tap handler finds the tapped object's index in the array
 * and passes that index on as the button type.
 */
using UnityEngine;

/// <summary>
/// ミッション画面のUI管理。3Dボタン、イベントUI、部屋の背景、システムメッセージ、会話(EventStage)、フッターをまとめる。
/// </summary>
public class MissionUIManager : MonoBehaviour
{
	/// <summary>部屋の背景</summary>
	public class RoomBG
	{
		public bool isDisp { get; private set; }
		public void DispArea()	{ isDisp = true; }
		public void Undisp()	{ isDisp = false; }
	}

	/// <summary>
	/// システムメッセージ。isTap ならタップで、そうでなければ一定時間で閉じる。
	/// IsDisp は表示し終わった(閉じた)ら true。
	/// </summary>
	public class SystemWnd
	{
		private const float DISP_TIME = 2.0f;
		private Timer m_Timer = new Timer( 0.0f );
		private bool m_isTap;

		public string Text { get; private set; }
		public bool isOpen { get; private set; }

		public void Disp( string key, bool isTap = false )
		{
			// Opening a message replaces any message still shown and restarts the two-second
			// timer.
			Text = Localization.Localize( key );
			m_isTap = isTap;
			m_Timer.Set( DISP_TIME );
			isOpen = true;
		}

		public bool IsDisp()
		{
			return !isOpen;
		}

		public void Update()
		{
			if( !isOpen ) return;
			// In tap mode the timer is not advanced, and any input-down closes the window.
			// Otherwise the window closes when Timer.Update returns true.
			bool end = m_isTap ? AppMng.Inst.InputMng.IsDown() : m_Timer.Update();
			if( end )
			{
				isOpen = false;
			}
		}
	}

	/// <summary>ウインドウ管理</summary>
	public class WndManager
	{
		public SystemWnd SysWnd { get; private set; }
		public WndManager() { SysWnd = new SystemWnd(); }
	}

	[SerializeField] private EventStage m_EventStage;
	/// <summary>3Dボタン(MUI3DBtnMng.EBtnType の順)。タップで押したボタンになる。</summary>
	private GameObject[] m_Btn3D = new GameObject[(int)MUI3DBtnMng.EBtnType.eMax];

	public MUI3DBtnMng Btn3DMng { get; private set; }
	public MEventUIMng EventUIMng { get; private set; }
	public RoomBG RoomBGMng { get; private set; }
	public WndManager WndMng { get; private set; }
	public EventStage EventStage { get { return m_EventStage; } }
	/// <summary>クエスト情報の表示を更新するか</summary>
	public bool isUpdateQuestText { get; private set; }

	void Awake()
	{
		Btn3DMng = new MUI3DBtnMng();
		EventUIMng = new MEventUIMng();
		RoomBGMng = new RoomBG();
		WndMng = new WndManager();
		isUpdateQuestText = true;
		for( int i = 0; i < m_Btn3D.Length; i++ )
		{
			// Each enum name drops its first character, so a member named eFoo gives an object
			// named Button_Foo.
			m_Btn3D[i] = new GameObject( "Button_" + ( (MUI3DBtnMng.EBtnType)i ).ToString().Substring( 1 ) );
			m_Btn3D[i].transform.parent = transform;
			UIButtonMessage msg = m_Btn3D[i].AddComponent<UIButtonMessage>();
			msg.target = gameObject;
			msg.functionName = "OnTapBtn3D";
		}
	}

	void Update()
	{
		WndMng.SysWnd.Update();
		for( int i = 0; i < m_Btn3D.Length; i++ )
		{
			// Objects are shown and hidden by index, so the array order must match the enum values
			// from 0 up to eMax minus one.
			m_Btn3D[i].SetActive( Btn3DMng.IsDisp( (MUI3DBtnMng.EBtnType)i ) );
		}
	}

	void OnTapBtn3D( GameObject btn )
	{
		// The array index of the tapped object is taken as the button type, matching the order in
		// which Awake created the objects.
		Btn3DMng.Press( (MUI3DBtnMng.EBtnType)System.Array.IndexOf( m_Btn3D, btn ) );
	}

	/// <summary>フッターの操作を許す/止める(index は -1 で全体)</summary>
	public void SetEnableFooter( bool enable, int index = -1 )
	{
		if( UIFooter.SharedInstance != null )
		{
			UIFooter.SharedInstance.SetEnableCtrl( enable );
		}
	}

	/// <summary>結果の反映待ちの間はクエスト情報の表示を止める</summary>
	public void DisableUpdateQuestText()
	{
		isUpdateQuestText = false;
	}
}
