/*
 * Holds the in-progress state of one card merge or succession: mode, sub-mode and type, the base
 * card, the sacrifice card IDs, the predicted ability list and succession point values. Init sets
 * defaults, the Set methods store selections, and Reset or Dispose clear them. Request methods
 * forward to the network API; the succession requests call back only on success and retry through
 * the app's connection retry check on failure.
 */
using System;
using UnityEngine;
using ZALDENEX.Net;

public class ZombieMergeInfo {

	ZombieMergeDefine.EMode m_Mode = ZombieMergeDefine.EMode.eMerge;
	/// <summary>
	/// Default sub-mode, also what the parameterless Init restores.
	/// </summary>
	ZombieMergeDefine.ESubMode m_SubMode = ZombieMergeDefine.ESubMode.eReturn;
	ZombieMergeDefine.EType m_Type = ZombieMergeDefine.EType.eNone;

	MergeCardInfo m_CardInfo;
	/// <summary>
	/// Card unique IDs; null until Init or SetSacrificeList, during which SacrificeNum reports 0.
	/// </summary>
	int[] m_SacrificeList;
	ZMRAbilityList m_AbilityList;
	int m_ReDeathPoint;
	float m_ReDeathPointRatio;

	public ZombieMergeInfo() {
	}

	public ZombieMergeDefine.EMode Mode {
		get { return m_Mode; }
		set { m_Mode = value; }
	}

	public ZombieMergeDefine.ESubMode SubMode {
		get { return m_SubMode; }
		set { m_SubMode = value; }
	}

	public ZombieMergeDefine.EType Type {
		get { return m_Type; }
		set { m_Type = value; }
	}

	public MergeCardInfo Card {
		get { return m_CardInfo; }
		set { m_CardInfo = value; }
	}
	public int[] SacrificeList {
		get { return m_SacrificeList; }
		private set { m_SacrificeList = value; }
	}
	public int SacrificeNum {
		get { return (m_SacrificeList == null ? 0 : m_SacrificeList.Length); }
	}

	public ZMRAbilityList AbilityList {
		get { return m_AbilityList; }
	}

	// 襲名
	public bool IsReDeath {
		get {
			// Requires Card to be set; true once the stored point reaches the card's
			// MaxReincarnatePoint.
			return ( m_ReDeathPoint >= m_CardInfo.MaxReincarnatePoint );
		}
	}

	public int ReDeathPoint {
		get {
			return m_ReDeathPoint;
		}
	}

	public float ReDeathPointRatio {
		get {
			return m_ReDeathPointRatio;
		}
	}

	/// <summary>
	/// Only this overload resets the sacrifice list; Init(mode, subMode) alone leaves it as it was.
	/// </summary>
	public void Init() {
		SacrificeList = new int[0];
		Init( ZombieMergeDefine.EMode.eMerge, ZombieMergeDefine.ESubMode.eReturn );
	}

	public void Init(ZombieMergeDefine.EMode mode, ZombieMergeDefine.ESubMode subMode) {
		Mode = mode;
		SubMode = subMode;
		// Type becomes eMerge whatever mode is given.
		Type = ZombieMergeDefine.EType.eMerge;
	}

	public void Dispose() {
		m_CardInfo = null;
		m_SacrificeList = null;

		// Final is called before the ability list is dropped; Reset drops it without calling
		// Final.
		if (m_AbilityList != null) {
			m_AbilityList.Final();
			m_AbilityList = null;
		}
	}

	// リセット
	public void Reset() {
		// Card, modes and succession points are kept; only sacrifices and predicted abilities are
		// cleared.
		SetSacrificeList( new int[0] );
		m_AbilityList = null;
	}

	// 母カードのパラメータを変化予測リストを保持
	public void SetAbilityList( ZMRAbilityList list ) {
		m_AbilityList = list;
	}

	// 素材カードリストを保持
	public void SetSacrificeList( int[] sacrificeList ) {
		SacrificeList = sacrificeList;
	}

	// 母カードの襲名ポイントのデータを保持
	public void SetReDeathData( int reDeathPoint, float reDeathPointRatio ) {
		m_ReDeathPoint = reDeathPoint;
		m_ReDeathPointRatio = reDeathPointRatio;
	}

	public void AddExp() {
		// Passes the whole sacrifice ID list to the card's experience calculation; Card must be
		// set.
		Card.AddExp(SacrificeList);
	}
	public void RequestItemConsumeGem( CocktailDefine.EStatus status, int itemIdx, int useNum, int uniqueCardID, int deleteAbilitySlot, Action<bool> didEnd )
	{
		// The result is passed straight to didEnd; no retry here.
		ZALDENEXNetManager.SharedInstance.NetAPI.Item.RequestItemConsumeGem( status, itemIdx, useNum, uniqueCardID, deleteAbilitySlot,
			delegate( bool success ) {
				didEnd.Invoke( success );
			} );
	}

	// 襲名:襲名準備
	public void RequestCardReincarnatPrepare( int uniqueCardID, int[] sacrificeIdAry, Action<bool> didEnd ) {
		ZALDENEXNetManager.SharedInstance.NetAPI.Card.RequestCardReincarnatPrepare( uniqueCardID, sacrificeIdAry,
			delegate( bool success ) {
				if ( success ) {
					// The caller's callback runs before equipment is purged, and the purge reads
					// the stored SacrificeList, not sacrificeIdAry.
					didEnd.Invoke( success );
					// 装備解除
					ForcePurgeEquipInSacrificeList();
				}else{
					// After the retry check the same request is reissued whatever that callback
					// reports, so didEnd is never called with false.
					ZALDENEXApp.SharedInstance.ConnectRetryCheck( delegate( bool success2 ) {
						RequestCardReincarnatPrepare(uniqueCardID, sacrificeIdAry, didEnd);
					});
				}
			} );
	}

	// 襲名
	public void RequestCardReincarnat( int uniqueCardID, Action<bool> didEnd ) {
		ZALDENEXNetManager.SharedInstance.NetAPI.Card.RequestCardReincarnat( uniqueCardID,
			delegate( bool success ) {
				if ( success ){
					didEnd.Invoke( success );
				}
				else{
					// Same retry loop as the prepare request: reissued after the retry check,
					// didEnd only on success.
					ZALDENEXApp.SharedInstance.ConnectRetryCheck( delegate( bool success2 ) {
						RequestCardReincarnat(uniqueCardID, didEnd);
					});
				}
			} );
	}

	// 素材にしたカードの装備を強制的に解除する
	public void ForcePurgeEquipInSacrificeList() {
		// SacrificeList must be non-null here.
		for (int i=0; i<SacrificeList.Length; ++i) {
			GameMng.Inst.PlayerInfo.Equip.ForcePurgeEquipByCardUID(SacrificeList[i]);
		}
	}
}
