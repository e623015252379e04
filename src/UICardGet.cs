/*
 * Plays a card-acquisition sequence. Play dims the shared overlay, sets the game pause and starts
 * the card animation, and that animation's callback shows the text and glow effects for the card's
 * rank index. Update then runs a fixed glow wait, waits for the card animation to end (sound,
 * vibration, particles), and waits for a touch. On the touch it removes the effects and fades the
 * overlay out, then returns to eWait once the after-text animation finishes. Init must be called
 * first with the overlay, since it finds and attaches every effect component under fixed scene
 * paths.
 */
using UnityEngine;


public class UICardGet : MonoBehaviour
{
	const float ANIM_GLOW_TIME		= 0.8333333f;
	const int ANIM_MAX_COUNT		= 4;

	const string ANIM_2D_PATH	 	= "UIEffect/2DCamera/CardGet/";
	const string ANIM_3D_PATH	 	= "UIEffect/3DCamera/CardGet/";

	const string ANIM_TEXT			= "Text_";
	const string ANIM_GLOW			= "Glow_";
	const string ANIM_PARTICLE		= "Particle";


	enum EStep
	{
		eWait,
		eGlowWait,
		eCardWait,
		eTouchWait,
		eAnimEnd,
		eCreateEnemyWait,
	}

	EStep m_Step;
	float m_Time;

	int m_Idx;
	/// <summary>
	/// Suffixes of the scene object names, indexed by m_Idx; their order must match the
	/// rank-to-index mapping in Play.
	/// </summary>
	string[] ANIM_NAME = new string[]{ "N", "R", "S", "U" };

	UIBlack m_UIBlack;

	UICardAnim m_UICardAnim;

	UICardEffectAnim[] m_TextAnim = new UICardEffectAnim[ANIM_MAX_COUNT];
	UICardEffectAnim[] m_GlowAnim = new UICardEffectAnim[ANIM_MAX_COUNT];

	UICardEffectAnim m_ParticleAnim;

	/// <summary>
	/// Stays eRankMax until the first Play, so the vibration check reads that value before then.
	/// </summary>
	CardDefine.ERank m_Rank = CardDefine.ERank.eRankMax;

	public void Init(UIBlack uiblack)
	{
		m_UIBlack = uiblack;
		GameObject cardParent = GameObject.Find("UIEffect/3DCamera/CardGet/CardParent");
		m_UICardAnim = cardParent.AddComponent<UICardAnim>();
		m_UICardAnim.Init();

		for (int i = 0; i < ANIM_MAX_COUNT; i++) 
		{
			m_TextAnim[i] = GameObject.Find("UIEffect/2DCamera/CardGet/Text_" + ANIM_NAME[i]).AddComponent<UICardEffectAnim>();
			m_TextAnim[i].Init(UICardEffectAnim.EEffect.eCardGet, ANIM_NAME[i]);
			m_TextAnim[i].SetDisp(false);
		}

		for (int i = 0; i < ANIM_MAX_COUNT; i++) 
		{
			m_GlowAnim[i] = GameObject.Find("UIEffect/3DCamera/CardGet/Glow_" + ANIM_NAME[i]).AddComponent<UICardEffectAnim>();
			m_GlowAnim[i].Init(UICardEffectAnim.EEffect.eGlow, ANIM_NAME[i]);
			m_GlowAnim[i].SetDisp(false);
		}

		m_ParticleAnim = GameObject.Find("UIEffect/2DCamera/CardGet/Particle").AddComponent<UICardEffectAnim>();
		m_ParticleAnim.Init(UICardEffectAnim.EEffect.eParticle, ANIM_NAME[0]);
		m_ParticleAnim.SetDisp(false);

		m_Step = EStep.eWait;
	}

	public void Play(int baseCardID, int rank, bool isNew, bool isEquipped)
	{
		// Ranks 1 to 4 map to indices 0 to 3, and rank 0 also maps to 0; the four-slot arrays
		// accept no other values.
		m_Idx = (rank < 1) ? rank : rank - 1;
		m_Rank = (CardDefine.ERank)rank;

		m_UIBlack.FadeIn(0.5f);
		GameMng.Inst.SetPause(true);

		// The effects start only inside this callback, so m_Step keeps its previous value until
		// the card animation invokes it.
		m_UICardAnim.Play(baseCardID, isNew, isEquipped, () =>
		{
			SoundMng.Inst.SE.Play(SoundDefine.SE.SND2003, false, false);

			m_TextAnim[m_Idx].SetDisp(true);
			m_TextAnim[m_Idx].Play(UICardEffectAnim.EMode.eBefore);

			m_GlowAnim[m_Idx].SetDisp(true);
			m_GlowAnim[m_Idx].Play();
			m_GlowAnim[m_Idx].ScalePlay();

			m_Time = 0;
			m_Step = EStep.eGlowWait;
		});
	}

	/// <summary>
	/// True only from the touch until the after-text animation ends, after which the step goes back
	/// to eWait; a caller must poll IsEnd during that span to see it.
	/// </summary>
	public bool IsEnd()
	{
		return (m_Step == EStep.eAnimEnd);
	}

	public bool IsWait()
	{
		return (m_Step == EStep.eWait);
	}

	void Update()
	{
		switch (m_Step)
		{
		case EStep.eWait:
			break;

		case EStep.eGlowWait:
			// Waits ANIM_GLOW_TIME (about 0.83 s) on AppMng.DeltaTime before it starts checking
			// whether the card animation has ended.
			m_Time += AppMng.DeltaTime;
			if (m_Time >= ANIM_GLOW_TIME)
			{
				m_Time = 0;
				m_Step = EStep.eCardWait;
			}
			break;

		case EStep.eCardWait:
			if (m_UICardAnim.IsEnd())
			{
				SoundMng.Inst.SE.Play(SoundDefine.SE.SND2004, false, false);
				PlayVibration();
				m_ParticleAnim.SetDisp(true);
				m_ParticleAnim.Play();

				m_Time = 0;
				m_Step = EStep.eTouchWait;
			}
			break;

		case EStep.eTouchWait:
			// タッチされたらフェードアウトしてカードをはける
			if (m_UICardAnim.IsTouchUp())
			{
				m_UICardAnim.Stop();
				m_TextAnim[m_Idx].Stop(UICardEffectAnim.EMode.eBefore);
				m_TextAnim[m_Idx].Play(UICardEffectAnim.EMode.eAfter);

				m_ParticleAnim.Stop();
				m_ParticleAnim.SetDisp(false);

				m_GlowAnim[m_Idx].Stop();
				m_GlowAnim[m_Idx].ScaleStop();
				m_GlowAnim[m_Idx].SetDisp(false);

				m_UIBlack.FadeOut();

				m_Time = 0;
				m_Step = EStep.eAnimEnd;
			}
			break;

		// The text stays visible until its after animation reports that it has ended.
		case EStep.eAnimEnd:
			if (m_TextAnim[m_Idx].IsEnd())
			{
				m_TextAnim[m_Idx].SetDisp(false);
				m_Step = EStep.eWait;
			}
			break;
		}
	}

	void PlayVibration()
	{
		// The threshold depends on the hunt kind: the integer rank must be 2 or higher in a normal
		// hunt and 3 or higher otherwise.
		if (GameMng.Inst.HuntInfo.IsNormalHunt)
		{
			if ((int)m_Rank >= 2)
			{
				VibrationControl.Open().PlayVibration(VibrationDefine.Vibration.Short , false);
			}
		}
		else
		{
			if ((int)m_Rank >= 3)
			{
				VibrationControl.Open().PlayVibration(VibrationDefine.Vibration.Short , false);
			}
		}
	}
}
