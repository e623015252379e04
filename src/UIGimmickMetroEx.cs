/*
 * Controller for the grenade gimmick UI. Create instantiates the prefab and runs Init, which
 * registers this as the hunt UI's gimmick UI, wires the effect panel, and reads extension effect
 * parameters for the current hunt. Init also starts an asynchronous load of the grenade model and
 * hides the UI. Play runs the pickup effect that adds grenades. CreateGrenade spawns and throws a
 * grenade, locking scrolling and stopping the timer until Grenade calls ResumeTimer and
 * ScrollUnLock. m_Init becomes true only once the model has loaded.
 */
using UnityEngine;
using System.Linq;

public class UIGimmickMetroEx : MonoBehaviour
{
	private GameObject		m_GrenadeModelBase;
	private GameObject		m_GrenadeModel;
	private GameObject		m_BulletShotPos;
	private Camera			m_MainCamera;

	private bool			m_Init = false;
	private UIMng			m_UIMng;
	private	HuntDefine.EStage	m_Stage = HuntDefine.EStage.eMax;
	/// <summary>
	/// Read in Init. value0 is the number of grenades a pickup adds, value2 becomes the blast box
	/// depth, and value3 becomes its width and height.
	/// </summary>
	private ZALDENEX.Net.Tm_hunt_extension_effect_list	m_ExEffectList = null;
	[SerializeField] public float				m_ExpTime = 0.85f;			// 爆発までの時間
	[SerializeField] public float				m_SpringRatio = 0.7f;		// 放物線の緩和率
	[SerializeField] public UIMetroExEffect		m_Effect;

	#region プロパティ
	public UIMetroExButton Button {
		get {
			return m_Effect.Button;
		}
	}
	// グレネードの実体が出ているかチェックを行う
	public bool IsAliveModel {
		get {
			return m_GrenadeModel != null;
		}
	}
	
	// グレネードが投げれるかのチェックを行う(残弾があるときにTrue)
	public bool IsEnableButton {
		get {
			// True while the button's own count is above zero.
			return !m_Effect.Button.IsEnd();
		}
	}
	public bool IsPlayEffect {
		get {
			return m_Effect.IsPlay();
		}
	}
	#endregion
	#region プライベート
	/// <summary>
	/// グレネードモデルの生成を行う
	/// </summary>
	private GameObject CreateGrenadeModel()
	{
		return Instantiate(m_GrenadeModelBase) as GameObject;
	}
	#endregion
	#region パブリックメソッド
	public static UIGimmickMetroEx Create(UIMng uimng)
	{
		var prefab = MCSceneAssets.Load("Hunt/Gimmick/Metro/UI_MetroEx");
		var obj = Instantiate(prefab) as GameObject;
		var com = obj.GetComponent<UIGimmickMetroEx>();
		
		//　初期化処理
		com.Init(uimng);
		return com;
	}
	
	public void InVisible()
	{
		gameObject.SetActive(false);
	}

	// 表示非表示の設定
	public void SetDisplay(bool bDisp)
	{
		gameObject.SetActive(bDisp);
	}

	public void FlashEffect()
	{
		m_Effect.FlashEffect();
	}

	public void ResumeTimer()
	{
		m_UIMng.Timer.Resume();
	}

	public void ScrollUnLock()
	{
		m_UIMng.Locked = false;
	}
	// 獲得時エフェクト
	public void Play(HuntCardInfo cardInfo)
	{
		// 前回の獲得エフェクト再生中の時も止める
		if (IsPlayEffect) {
			// A pickup effect still running stops the timer, even when this card then turns out to
			// give nothing.
			m_UIMng.Timer.Stop();
		}
		// A card with a negative ExtendLotIndex gives no grenades.
		if (cardInfo.ExtendLotIndex < 0) {
			return;
		}
		m_UIMng.Timer.Stop();
		// The timer and scroll lock set here are released by UIMetroExEffect's coroutine after the
		// grenades are added.
		m_UIMng.Locked = true;
		// カードindex保存
		GameMng.Inst.QuestMng.HuntQuestMng.Add_LotIndex(cardInfo.Index);	
		GameMng.Inst.SetPause(false);
		m_Effect.Play(m_ExEffectList.value0);
	}
	
	/// <summary>
	/// グレネードを発行する
	/// </summary>
	public void CreateGrenade()
	{
		// 実体が出ているときは、つくらない（ロックオン2発防止）
		if (m_GrenadeModel != null) {
			// Only one grenade can be in flight at a time. A press while one exists does nothing.
			return;
		} 
		// If the model has not loaded yet, no grenade is thrown, but the counter below is still
		// decremented.
		if (m_GrenadeModelBase != null) {
			m_UIMng.Locked = true;
			m_UIMng.Timer.Stop();
			SoundMng.Inst.SE.Play(SoundDefine.SE.SND2036, false, false);
			m_GrenadeModel = CreateGrenadeModel();
			Grenade grenade = m_GrenadeModel.GetComponent< Grenade >();
			Vector3 pos = m_BulletShotPos.transform.position;
			// Spawns the grenade 0.3 units below the shot position.
			pos.y -= 0.3f;
			m_GrenadeModel.transform.position =  pos;  // ModelManager にもたせたstageGedgetのポジションがずれているため再調整
			// Init needs this controller and the camera so the grenade can call back and orient
			// its blast box.
			grenade.Init(this, m_MainCamera, m_ExEffectList.value2, m_ExEffectList.value3);
		}
		// Decrements the separate counter panel. The button's own count is decremented in its
		// click handler.
		m_Effect.Counter.SetDecrementCount();
		// 次発射を出来ないようにする
		if (!IsEnableButton) {
			// Once the count reaches zero, the button is switched off so no further throws start.
			m_Effect.Button.SetGrenadeButton(false);
		}
	}
	#endregion

	#region UnityMonoBehaviour methods
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	#endregion

	#region UI Event Handlers
	public void OnTimeUp()
	{
		// When time runs up, the key-message component on the active button is disabled.
		UIPSP2KeyMessage uiPsp2Key = Button.GetComponent< UIPSP2KeyMessage >();
		uiPsp2Key.enabled = false;
	}
	#endregion

	#region プライベートメソッド
	private void Init(UIMng uimng)
	{
		if (m_Init) {
			return;
		}

		SceneHunt.SharedInstance.UIManager.GimmickUI = this;
		m_Stage = (HuntDefine.EStage)GameMng.Inst.HuntInfo.StageGimmick;

		m_UIMng = uimng;	
		m_MainCamera = uimng.MapCamera;
		m_BulletShotPos = uimng.BulletShotPos;

		m_Effect.Init(uimng, this, m_MainCamera);
		
		int huntID = GameMng.Inst.HuntInfo.GetHuntStageInfo().HuntID;
		m_ExEffectList = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntExtensionEffectList(huntID, 0);
		
		// The model name is the gimmick stage plus an asset suffix. Grenade is added to the loaded
		// base, so every instance carries it.
		string objName = m_Stage.ToString() + HuntAssetDefine.METROEX_OBJ_NAME[0];
		ZALDENEXApp.SharedInstance.ModelAssets.LoadModelPrefab(0, objName, (int idx, GameObject modelObj) =>
			{
				if (modelObj != null) {
					//アセット
					m_GrenadeModelBase = modelObj;
					m_GrenadeModelBase.AddComponent< Grenade >();
					m_Init = true;
				} else {

				}
			});
		// The UI starts hidden until SetDisplay(true) is called.
		InVisible();
	}
	#endregion
}
