/*
 * Mirrors a target collider's on/off state onto this object's own collider. The target counts as
 * on when its collider is enabled and its GameObject is active, and the result is inverted when
 * _isSynchroCollider is false. Each Update compares that result with the last one and changes the
 * local collider only when it differs. Before that check, Update can also replace this object's
 * UIButtonMessage components with copies of the target's target and functionName.
 */
using UnityEngine;

public class ColliderWatcher : MonoBehaviour
{
	public	bool		_isSynchroCollider = true;
	public	Collider	_targetCollider;
	public	bool		_isMyCollider = true;
	public	bool		_isCopyBtnMsg = true;

	private	bool		m_isEnable;

	// Use this for initialization
	void Awake()
	{
	}

	// Use this for initialization
	void Start() 
	{
		if( _targetCollider == null ){
			enabled = false;
			return;
		}

		//初期設定
		m_isEnable = ( ( _targetCollider.enabled && _targetCollider.gameObject.activeSelf ) == _isSynchroCollider );
		UpdateWatch();	
	}
	
	// Update is called once per frame
	void Update () 
	{
		enabled = ( _targetCollider != null );
		if( !enabled ) return;
		
		if( _isCopyBtnMsg ){
			//ボタンの押下メッセージをコピーする
			CopyMessage();
		}

		//コライダーの状態更新
		bool enable = ( ( _targetCollider.enabled && _targetCollider.gameObject.activeSelf ) == _isSynchroCollider );
		// Only a change reaches UpdateWatch, so the local collider is not rewritten every frame.
		if( m_isEnable == enable ) return;
	
		//状態更新
		m_isEnable = enable;
		UpdateWatch();
	}
	
	
	void UpdateWatch()
	{
		if( _isMyCollider ){
			UpdateCollider( m_isEnable );
		}
	}
	
	
	// コライダーの状態変更
	void UpdateCollider( bool isEnable )
	{
		Collider collider = GetComponent<Collider>();
		if( collider == null ){
			Debug.LogWarning ( "UpdateCollider failed -> mine null" );
			return;
		}
		collider.enabled = isEnable;
	}
	
	
	//UIButtonMessageコンポーネントを複製する
	//ついでに処理の向き先も複製
	void		CopyMessage()
	{
		UIButtonMessage[] msgs ;
		msgs = _targetCollider.gameObject.GetComponents<UIButtonMessage>();
		// When the target has no messages, _isCopyBtnMsg stays true and the copy is tried again
		// next frame.
		if( msgs == null || msgs.Length == 0 ) return;
		
		UIButtonMessage[] components = GetComponents<UIButtonMessage>();
		foreach( var comp in components ){
			Destroy( comp );
		}
		
		components = new UIButtonMessage[ msgs.Length ];
		for( int i = 0; i < components.Length; i ++ ){
			components[ i ] = gameObject.AddComponent<UIButtonMessage>();
			components[ i ].target = msgs[ i ].target;
			components[ i ].functionName = msgs[ i ].functionName;
		}
		
		// Cleared so the copy runs only once after it succeeds.
		_isCopyBtnMsg = false;
	}
}
