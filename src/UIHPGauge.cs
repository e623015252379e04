/*
 * Floating HP gauge for one enemy. Init receives the enemy object and its starting HP ratio. Each
 * Update places the gauge over the enemy's screen position and hides it when the enemy is
 * invisible or more than 45° off the aim, and the gauge destroys itself once the enemy object is
 * gone. SetGaugeAnim jumps the red bar to the new ratio, and after a 0.3 s wait the yellow bar
 * catches up over 0.5 s, so the gap between them shows recent damage. At full HP the bars are
 * hidden.
 */
using UnityEngine;

public class UIHPGauge : MonoBehaviour
{
	const float GAUGE_WAIT_ANIM_TIME			= 0.3f;
	const float GAUGE_UPDATE_ANIM_TIME			= 0.5f;
	const float TURM_TIME						= 3.0f;					// 1波を周期
	const float ALPHA_MAX						= 1.0f;					// アルファ最大値
	const float VALID_ANGLE						= 45f;					// 表示判定をする角度
	const float INVALID_ANGLE					= 15f;					// 非表示条件とする角度

	enum EStep
	{
		eWait,
		eGaugeWait,
		eGaugeUpdate,
	}
	EStep		m_Step;
	float		m_Time;

	GameObject	m_EnemyObj;
	GameObject	m_MainCamera;				// カメラ
	GameObject	m_BulletShotPos;			// レティクル位置オブジェクト
	GameObject	m_Fore_Red;					// HPゲージ（赤）
	GameObject	m_Fore_Yellow;					// HPゲージ（黄色）

	UISprite	m_UISlicedSprite_Back;			// HPゲージ
	UISprite	m_UISlicedSprite_Fore_R;		// HPゲージ
	UISprite	m_UISlicedSprite_Fore_Y;		// HPゲージ
	UISprite	m_UISprite_Break;				// ブレイク予兆
	UISprite	m_UISprite_TenSec;				// ボーナスタグ
	bool		m_Bonus;						// ボーナス時間制限
	float		m_ValidAngle;					// 表示判定をする角度

	float		m_HPRatio;						// HP割合

	/// <summary>
	/// The sprites come from fixed child names, so the object needs Back, Fore_Yellow, Fore_Red,
	/// Break and TenSec children.
	/// </summary>
	public void Init(int idx, GameObject gameObject, float hpRatio, float lastHPRatio, bool bonus)
	{
		m_MainCamera = GameObject.Find ("Main Camera");
		m_BulletShotPos = GameObject.Find ("Main Camera/BulletShotPos");
		m_ValidAngle = Mathf.Sin (VALID_ANGLE * Mathf.Deg2Rad);

		m_Step = EStep.eWait;
		m_Time = 0.0f;
		m_EnemyObj = gameObject;

		m_UISlicedSprite_Back = this.transform.FindChild("Back").GetComponent<UISprite>();
		m_Fore_Yellow = this.transform.FindChild("Fore_Yellow").gameObject;
		m_UISlicedSprite_Fore_Y = m_Fore_Yellow.GetComponent<UISprite>();
		m_Fore_Red = this.transform.FindChild("Fore_Red").gameObject;
		m_UISlicedSprite_Fore_R = m_Fore_Red.GetComponent<UISprite>();
		m_UISprite_Break = this.transform.FindChild("Break").GetComponent<UISprite>();
		m_UISprite_TenSec = this.transform.FindChild("TenSec").GetComponent<UISprite>();

		// 初期は描画しない
		m_HPRatio = hpRatio;
		m_Bonus = bonus;

		m_UISlicedSprite_Back.enabled = false;
		m_UISlicedSprite_Fore_Y.enabled = false;
		m_UISlicedSprite_Fore_R.enabled = false;
		m_UISprite_Break.enabled = false;
		m_UISprite_TenSec.enabled = m_Bonus;

	}
	public void SetGaugeAnim(float hpRatio)
	{
		// HPゲージのアニメ開始
		m_HPRatio = hpRatio;
		// Only the red bar jumps; the yellow bar keeps its old fill and moves toward red during
		// GaugeUpdate.
		m_UISlicedSprite_Fore_R.fillAmount = m_HPRatio;
		m_Time = 0.0f;
		m_Step = EStep.eGaugeWait;
	}
	public void ResetBonus()
	{
		m_Bonus = false;
		m_UISprite_TenSec.enabled = m_Bonus;
	}

	void Start ()
	{

	}

	void Update ()
	{
		// Unity's == treats a destroyed object as null, so the gauge removes itself once the enemy
		// has been destroyed.
		if (m_EnemyObj == null) {
			Destroy(this.gameObject);
			return;
		}

		HEnemyBase enemybase = m_EnemyObj.GetComponent<HEnemyBase>();

		// The switch below is not reached while the enemy is out of view, so a pending gauge
		// animation is paused and resumes when the enemy is back in view.
		if( !Judge(enemybase) )
		{
			SetDisp(false);
			m_UISprite_TenSec.enabled = false;
			m_UISprite_Break.enabled = false;
			return;
		}

		SetPosition(enemybase);
		BonusAnim();
		BreakAnim(enemybase.IsBreak());

		// HPゲージのアニメ
		if (m_HPRatio == 1.0f) 
		{
			SetDisp(false);
			return;
		}

		// The bars show only below full HP, and because the full-HP comparison is exact, any ratio
		// below 1.0 shows them.
		SetDisp(true);

		switch (m_Step)
		{
		case EStep.eWait:
			break;

		case EStep.eGaugeWait:
			GaugeWait();
			break;

		case EStep.eGaugeUpdate:
			GaugeUpdate();
			break;
		}
	}

	void GaugeWait()
	{
		m_Time += AppMng.DeltaTime;
		if (m_Time > GAUGE_WAIT_ANIM_TIME) 
		{
			m_Time = 0.0f;
			m_Step = EStep.eGaugeUpdate;
		}
	}

	void GaugeUpdate()
	{
		m_Time += AppMng.DeltaTime;
		if (m_Time > GAUGE_UPDATE_ANIM_TIME) 
		{
			//削りきる前に倒したらbar消去
			if(m_HPRatio <= 0f)
			{
				// When HP is at or below zero, the gauge is removed only after the catch-up time,
				// so the last loss is still animated.
				m_UISlicedSprite_Fore_Y.enabled = false;
				m_UISlicedSprite_Fore_R.enabled = false;
				Destroy(this.gameObject);
			}

			m_Time = 0.0f;
			m_Step = EStep.eWait;
		} 
		else 
		{
			// Each frame removes a growing share of the remaining gap. For example, a gap of 0.4
			// at m_Time 0.25 s loses 0.4 × 0.5 = 0.2. The step ends at 0.5 s whatever gap is left.
			float haba = m_UISlicedSprite_Fore_Y.fillAmount - m_UISlicedSprite_Fore_R.fillAmount;
			float gensyo = haba * ( m_Time / GAUGE_UPDATE_ANIM_TIME );
			m_UISlicedSprite_Fore_Y.fillAmount = m_UISlicedSprite_Fore_Y.fillAmount - gensyo;
		}
	}

	void SetDisp(bool disp)
	{
		m_UISlicedSprite_Back.enabled = disp;
		m_UISlicedSprite_Fore_Y.enabled = disp;
		m_UISlicedSprite_Fore_R.enabled = disp;
	}

	void SetPosition(HEnemyBase enemybase)
	{
		Vector3 screenPos = Camera.main.WorldToScreenPoint(enemybase.GetPos());
		// Maps screen pixels to a 960×640 layout centred on the screen; on a screen 1920 wide, x =
		// 1440 gives (1440 − 960) × 0.5 = 240.
		float adjustX = (screenPos.x - (Screen.width * 0.5f)) * (960f / Screen.width);	// マジックナンバー(解像度比)
		float adjustY = (screenPos.y - (Screen.height * 0.5f)) * (640f / Screen.height);// マジックナンバー(解像度比)
		// z is derived from the enemy's depth: at depth 30, z = 100 + 70 = 170, so nearer enemies
		// get a larger z.
		float zpos = 100f + (100 - screenPos.z);
		gameObject.transform.localPosition = new Vector3(adjustX,adjustY,zpos);
	}

	void BonusAnim()
	{
		if( m_Bonus == false )
		{
			return;
		}
		m_UISprite_TenSec.enabled = true;
		Color alpha = m_UISprite_TenSec.color;
		// Alpha follows sin(time × 3), which swings from −1 to 1 over about 2.1 s (2π/3).
		alpha.a = Mathf.Sin(AppMng.RealTime * TURM_TIME) * ALPHA_MAX;
		m_UISprite_TenSec.color = alpha;
	}

	void BreakAnim(bool isBreak)
	{
		m_UISprite_Break.enabled = isBreak;
	}

	bool Judge(HEnemyBase enemyBase)
	{
		if (enemyBase.Invisible) 
		{
			return false;
		}

		//弓とオーラに対しての角度
		Vector3 bowForward = new Vector3();
		
		bowForward = m_BulletShotPos.transform.position - m_MainCamera.transform.position;
		bowForward.Normalize();
		
		//カメラと敵に対しての角度
		Vector3 cameraForward = new Vector3();
		
		cameraForward = enemyBase.GetPos() - m_MainCamera.transform.position;
		cameraForward.Normalize();
		
		float dot = Vector3.Dot(bowForward, cameraForward);
		
		// There is no upper bound here, unlike the direction cursors, so the gauge stays visible
		// when the enemy is right on the aim.
		if (dot >= m_ValidAngle) 
		{
			return true;
		}
		
		return false;
	}

}
