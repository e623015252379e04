/// <summary>
/// 扉の奥から出てくる敵の3Dアニメ。出現を読み込み、再生を許されたら再生し、終わったらシーン移動を求める。
/// </summary>
public class MEnemyAnimMng
{
	/// <summary>
	/// Seconds the appear animation runs once play is allowed, before a jump to battle is reported.
	/// </summary>
	private const float APPEAR_TIME = 1.5f;

	private Timer m_Timer = new Timer( 0.0f );
	private bool m_isPlay;

	public M3DEnemyDefine.EEnemyType EnemyType { get; private set; }
	/// <summary>出現アニメを読み込み中か(ヘッドレスでは読み込むものが無い)</summary>
	public bool isLoad { get; private set; }
	/// <summary>出現し終わり、戦闘へ移ってよいか</summary>
	public bool isSceneJump { get { return m_isPlay && m_Timer.Update(); } }

	/// <summary>扉の前での遭遇を用意する(再生は SetEnablePlay から)</summary>
	public void PlayDoorEncount( M3DEnemyDefine.EEnemyType type )
	{
		EnemyType = type;
		// Preparing a new encounter clears the play flag, so isSceneJump stays false until
		// SetEnablePlay is called again.
		m_isPlay = false;
	}

	public void SetEnablePlay()
	{
		// Play must be allowed after PlayDoorEncount, because PlayDoorEncount clears this flag.
		m_isPlay = true;
		m_Timer.Set( APPEAR_TIME );
	}
}
