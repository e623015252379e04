/*
 * On each Exec, scans Enemy-tagged objects and points up to three attack cursors and three normal
 * cursors toward enemies around the reticle, then hides the unused slots. On most stages it also
 * points one gimmick cursor at the first GimmickColi object in range. Whether a target gets a
 * cursor depends on the dot product of the camera-to-reticle and camera-to-target directions,
 * checked against thresholds that Init precomputes. The cursor's angle comes from the target's
 * screen position relative to the reticle's screen position, which is cached in Init. Init(stage)
 * must run before Exec or Invalid, and the scene must contain the camera and reticle objects that
 * Init looks up.
 */
using UnityEngine;

public class UIDirCursorMng 
{
	const int			DIR_CURSOR_NUM		= 3;	// 表示ボール数
	const float			VALID_ANGLE			= 45f;	// 表示判定をする角度
	const float			ATK_VALID_ANGLE		= 90f;	// 表示判定をする角度（攻撃）
	const float			INVALID_ANGLE		= 8f;	// 非表示条件とする角度（一個前の敵のためビックリマークは表示しない
	const float			ITEM_VALID_ANGLE	= 45f;	// アイテム表示判定をする角度

	GameObject			m_MainCamera;				// カメラ
	GameObject			m_BulletShotPos;			// レティクル位置オブジェクト
	UIDirCursor[]		m_UIDirCursor;				// 方向指示カーソル
	UIDirCursorAttack[]	m_UIDirCursorAttack;		// 方向指示カーソル(攻撃クリスタ用)
	UIDirCursorItem		m_UIDirCursorItem;			// 方向指示カーソル(ギミック用)
	float				m_ValidAngle;				// 表示判定をする角度（値のみ）
	float				m_InvalidAngle;				// 非表示条件とする角度（一個前の敵のためビックリマークは表示しない
	float				m_AtkValidAngle;			// 表示判定をする角度（値のみ、攻撃）
	float				m_ItemValidAngle;			// 表示判定をする角度（値のみ、アイテム用）
	int					m_Stage;					// ステージ
	int					m_DispCount;				// 表示中カーソル数
	int					m_DispAttackCount;			// 表示中カーソル数（攻撃）

	Vector3				m_ScreenCenterPos = new Vector3();

	public UIDirCursorMng()
	{
	}

	public void Init(int stage)
	{
		m_UIDirCursor = new UIDirCursor[DIR_CURSOR_NUM];
		m_UIDirCursorAttack = new UIDirCursorAttack[DIR_CURSOR_NUM];
		m_UIDirCursorItem = UIDirCursorItem.Create ();
		{
			int i = 0;
			do 
			{
				m_UIDirCursor[i] = new UIDirCursor();
				m_UIDirCursor[i].Init(i);
				m_UIDirCursorAttack[i] = new UIDirCursorAttack();
				m_UIDirCursorAttack[i].Init(i);
			}
			while (++i < DIR_CURSOR_NUM);
		}
		m_MainCamera = GameObject.Find ("Main Camera");
		m_BulletShotPos = GameObject.Find ("Main Camera/BulletShotPos");
		m_Stage = stage;

		// These thresholds are compared with a dot product, which is a cosine. sin 45° equals cos
		// 45° (about 0.707), so a normal cursor needs the target within 45° of the aim.
		m_ValidAngle = Mathf.Sin (45f * Mathf.Deg2Rad);
		// sin 82° ≈ 0.990 = cos 8°, so targets within about 8° of the aim get no cursor in any of
		// the three checks.
		m_InvalidAngle = Mathf.Sin ((90f - INVALID_ANGLE) * Mathf.Deg2Rad);
		// sin 0 is 0, so an attack target qualifies here anywhere up to 90° off the aim.
		m_AtkValidAngle = Mathf.Sin (0f * Mathf.Deg2Rad);
		m_ItemValidAngle = Mathf.Sin (ITEM_VALID_ANGLE * Mathf.Deg2Rad);

		// Cached once, and every later cursor angle is measured from this screen point.
		m_ScreenCenterPos = Camera.main.WorldToScreenPoint(m_BulletShotPos.transform.position);

		// Starts with every cursor hidden, which also applies to the stages that skip the gimmick
		// cursor later.
		Invalid ();
	}

	public void Exec()
	{
		//---------------------------------------------------
		// 全ての方向指示カーソルを非表示にする
		//---------------------------------------------------
		m_DispCount = 0;
		m_DispAttackCount				= 0;

		// シーンから Enemyタグのオブジェクトを探す
		GameObject[] enemyObjs = GameObject.FindGameObjectsWithTag( "Enemy" );
		int i;
		int count = enemyObjs.Length;
		float angle = 0f;

		HEnemyBase enemyBase = null;
		for (i = 0; i < count; i++) 
		{
			enemyBase = enemyObjs[i].GetComponent<HEnemyBase>();
			if( enemyBase != null )
			{
				// An enemy that passes JudgeAttack is never also tested with Judge. The loop stops
				// as soon as either kind fills its three slots, so the remaining enemies are not
				// checked for the other kind.
				if (JudgeAttack(enemyBase, ref angle)) 
				{
					// Judge returns 0 to 360 degrees, so the applied Z rotation ranges from 180 to
					// 540, which Unity accepts as an Euler angle.
					m_UIDirCursorAttack[m_DispAttackCount].Exec(true, angle + 180f, enemyBase.IsBreak() );
					if (++m_DispAttackCount >= DIR_CURSOR_NUM)
					{
						break;
					}
				}
				else
				{
					if (Judge(enemyBase, ref angle))
					{
						m_UIDirCursor[m_DispCount].Exec(true, angle + 180f, enemyBase.IsBreak() );
						if(++m_DispCount >= DIR_CURSOR_NUM)
						{
							break;
						}
					}
				}
			}
		}//for( enemyObjs )

		// Hides the slots past the last one filled this frame, so cursors from earlier frames do
		// not stay on screen.
		for (i = m_DispAttackCount; i < DIR_CURSOR_NUM; i++) 
		{
			m_UIDirCursorAttack[i].Exec(false, 0.0f, false);
		}

		for (i = m_DispCount; i < DIR_CURSOR_NUM; i++) 
		{
			m_UIDirCursor[i].Exec(false, 0.0f, false);
		}

		//---------------------------------------------------
		// ギミックのカーソル
		//---------------------------------------------------
		if (m_Stage == (int)StageDefine.eStage.eSumiceTown || m_Stage == (int)StageDefine.eStage.eSumiceCastle || m_Stage == -1)
			return;

		// The stage check above returns before this point, so on those stages and on stage -1 the
		// gimmick cursor keeps the hidden state set by Init.
		if (m_UIDirCursorItem != null) 
		{
			GameObject[] gimmickObjs = GameObject.FindGameObjectsWithTag( "GimmickColi" );
			if( gimmickObjs.Length <= 0 )
			{
				m_UIDirCursorItem.Exec(false, 0f, false);
				return;
			}
			// There is one arrow for all gimmicks, so the first gimmick in range decides
			// where it points; it is hidden only when none is in range.
			for (i = 0; i < gimmickObjs.Length; i++) 
			{
				if( JudgeItem(gimmickObjs[i], ref angle) )
				{
					m_UIDirCursorItem.Exec(true, angle + 180f, false);
					return;
				}
			}
			m_UIDirCursorItem.Exec(false, 0f, false);

		}

	}

	/// <summary>
	/// Hides every cursor, and the null check covers a scene with no gimmick cursor.
	/// </summary>
	public void Invalid()
	{
		for (int i = 0; i < DIR_CURSOR_NUM; i++) 
		{
			m_UIDirCursor[i].Exec(false, 0.0f, false);
			m_UIDirCursorAttack[i].Exec(false, 0.0f, false);
		}
		if (m_UIDirCursorItem != null) 
		{
			m_UIDirCursorItem.Exec(false, 0f, false);
		}
	}

	/// <summary>
	/// Returns true and writes angle only for a targetable enemy between 45° and about 8° off the
	/// aim. The angle is the on-screen direction from the reticle in degrees, counterclockwise from
	/// the right: an offset of (10, 10) pixels gives atan2 = π/4, which is 45°, and (10, −10) gives
	/// 315°. An offset of exactly zero radians ends up as 360 rather than 0.
	/// </summary>
	bool Judge(HEnemyBase enemyBase, ref float angle)
	{
		if (enemyBase.IsEnemyTarget()) 
		{
			//弓とオーラに対しての角度
			Vector3 bowForward = new Vector3();

			bowForward = m_BulletShotPos.transform.position - m_MainCamera.transform.position;
			bowForward.Normalize();

			//カメラと敵に対しての角度
			Vector3 cameraForward = new Vector3();

			cameraForward = enemyBase.GetPos() - m_MainCamera.transform.position;
			cameraForward.Normalize();

			float dot = Vector3.Dot(bowForward, cameraForward);

			if (dot >= m_ValidAngle && dot <= m_InvalidAngle) 
			{
				//レティクルからの角度
				Vector3 screenCursorPos = new Vector3();

				screenCursorPos = Camera.main.WorldToScreenPoint(enemyBase.GetPos());
			
				// Only x and y are used; the screen z (depth) is dropped.
				Vector2 temp = new Vector2(screenCursorPos.x - m_ScreenCenterPos.x, screenCursorPos.y - m_ScreenCenterPos.y);
				temp.Normalize();
				
				float tan = Mathf.Atan2(temp.y, temp.x);
			
				if(tan>0)
				{
					angle = 180 * tan / Mathf.PI;
				}else{
					angle = 360 + 180 * tan / Mathf.PI;
				}

				return true;
			}
		}
		
		return false;
	}

	bool JudgeAttack(HEnemyBase enemyBase, ref float angle)
	{

		if (enemyBase.IsEnemyTargetAttack()) 
		{
			//弓とオーラに対しての角度
			Vector3 bowForward = new Vector3();

			bowForward = m_BulletShotPos.transform.position - m_MainCamera.transform.position;
			bowForward.Normalize();

			//カメラと敵に対しての角度
			Vector3 cameraForward = new Vector3();

			cameraForward = enemyBase.GetPos() - m_MainCamera.transform.position;
			cameraForward.Normalize();

			float dot = Vector3.Dot(bowForward, cameraForward);

			if (dot >= m_AtkValidAngle && dot <= m_InvalidAngle) 
			{
				//レティクルからの角度
				Vector3 screenCursorPos = new Vector3();

				screenCursorPos = Camera.main.WorldToScreenPoint(enemyBase.GetPos());
				
				Vector2 temp = new Vector2(screenCursorPos.x - m_ScreenCenterPos.x, screenCursorPos.y - m_ScreenCenterPos.y);
				temp.Normalize();
				
				float tan = Mathf.Atan2(temp.y, temp.x);
				
				if(tan>0){
					angle = 180 * tan / Mathf.PI;
				}else{
					angle = 360 + 180 * tan / Mathf.PI;
				}

				return true;
			}

			//普通ver
			if (dot <= m_AtkValidAngle)
			{
				// Cross(up, aim) points to the aim's right, so a positive dot gives 0° (screen
				// right) and anything else gives 180° (screen left).
				Vector3 cross = Vector3.Cross (Vector3.up, bowForward);
				dot = Vector3.Dot (cross, cameraForward);

				if(dot > 0)
				{
					angle = 0;
				}
				else
				{
					angle = 180;
				}

				return true;
			}

		}

		return false;
	}

	/// <summary>
	/// Runs the same cone test and angle calculation as Judge, using ITEM_VALID_ANGLE and the
	/// object's transform position, with no check on the target's state.
	/// </summary>
	bool JudgeItem(GameObject item, ref float angle)
	{
		
		//弓とオーラに対しての角度
		Vector3 bowForward = new Vector3();
		
		bowForward = m_BulletShotPos.transform.position - m_MainCamera.transform.position;
		bowForward.Normalize();
		
		//カメラと敵に対しての角度
		Vector3 cameraForward = new Vector3();
		
		cameraForward = item.transform.position - m_MainCamera.transform.position;
		cameraForward.Normalize();
		
		float dot = Vector3.Dot(bowForward, cameraForward);
		
		if (dot >= m_ItemValidAngle && dot <= m_InvalidAngle) 
		{
			//レティクルからの角度
			Vector3 screenCursorPos = new Vector3();
			
			screenCursorPos = Camera.main.WorldToScreenPoint(item.transform.position);
			
			Vector2 temp = new Vector2(screenCursorPos.x - m_ScreenCenterPos.x, screenCursorPos.y - m_ScreenCenterPos.y);
			temp.Normalize();
			
			float tan = Mathf.Atan2(temp.y, temp.x);
			
			if(tan>0)
			{
				angle = 180 * tan / Mathf.PI;
			}else{
				angle = 360 + 180 * tan / Mathf.PI;
			}
			
			return true;
		}		
		return false;
	}
}
