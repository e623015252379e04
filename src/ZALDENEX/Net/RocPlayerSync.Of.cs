/*
 * Adds action-point math, merges of server notifications, and a reversible mapping between a
 * player ID and a search ID to the player sync state. The action-point members read NowHp, MaxHp
 * and HealingHpDate. They count one recovered point per 180 units of
 * ZALDENEXNetManager.SharedInstance.ServerTime after HealingHpDate, so their results are only
 * sensible once ServerTime is in step with the server. The UpdateFrom overloads copy fields out of
 * incoming server objects. The point/value path also rebases the recovery clock and raises
 * SendChangeEvent, while the HP and mission-step overloads change fields without raising it.
 */
using System;
using UnityEngine;

namespace ZALDENEX.Net
{
	public partial class RocPlayerSync
	{
		#region Extends Methods

		#region ProjectID <-> SearchID
		/// <summary>
		/// プロジェクトIDから検索IDに変換
		/// </summary>
		/// <param name="playerId">変換元のプロジェクトID</param>
		/// <returns>変換された検索ID</returns>
		public static ulong PlayerIDToSearchID(int playerId)
		{
			// Maps playerId % 10 to the value 0..9 stored in the search ID's low four bits.
			// SearchIDToPlayerID holds the inverse permutation: mod 3 gives 4 here, and table[4]
			// there gives back 3.
			uint[] table = new uint[] { 1, 3, 9, 4, 2, 6, 7, 5, 8, 0 };

			int mod = playerId % 10;
			// The shift leaves the low nibble free for the digit tag. The XOR with three
			// consecutive mask entries (indices mod to mod+2, at most 11 for a non-negative ID)
			// scrambles the rest. The & then clears the nibble again before the tag is added.
			ulong searchId = ((ulong)playerId) << 4;
			searchId ^= SearchCalcuMaskTable[mod];
			searchId ^= SearchCalcuMaskTable[mod + 1];
			searchId ^= SearchCalcuMaskTable[mod + 2];
			searchId &= 0xffffffff0;
			searchId += table[mod];

			// The uint cast keeps only the low 32 bits, so playerId bits above bit 27 are lost.
			// Only IDs in 0..2^28-1 come back unchanged from SearchIDToPlayerID.
			return (uint)searchId;
		}

		/// <summary>
		/// 検索IDからプロジェクトIDに変換
		/// </summary>
		/// <param name="searchId">変換元の検索ID</param>
		/// <returns>変換されたプロジェクトID　取得に失敗した場合は-1</returns>
		public static int SearchIDToPlayerID(ulong searchId)
		{
			uint[] table = new uint[] { 9, 0, 4, 1, 3, 7, 5, 6, 8, 2 };

			uint mod = (uint)searchId & 15;
			// A low nibble of 10 to 15 can never come from PlayerIDToSearchID, so it is rejected
			// with -1.
			if (mod >= 10){
				return -1;
			}

			mod = table[mod];

			decimal playerId = (decimal)searchId;
			// Re-applying the same three masks undoes the forward XOR. The low nibble gets
			// scrambled too, but the final shift right by 4 discards it.
			playerId = playerId % 0x100000000;
			playerId = (decimal)((long)playerId ^ (long)SearchCalcuMaskTable[mod + 2]);
			playerId = (decimal)((long)playerId ^ (long)SearchCalcuMaskTable[mod + 1]);
			playerId = (decimal)((long)playerId ^ (long)SearchCalcuMaskTable[mod]);
			playerId = (decimal)((long)playerId % 0x100000000);
			uint result = (uint)((long)playerId >> 4);

			return (int)result;
		}

		// ID計算用マスク
		private static readonly ulong[] SearchCalcuMaskTable = {
			3495795424, 2313085903, 3892902565, 1155308750, 3374873407,
			2595511458, 2737803050, 3431617649, 3104649997, 560006299,
			3993537280, 1198579599
		};
		#endregion ProjectID <-> SearchID

		/// <summary>
		/// 回復分を含めた行動pt（サーバーと同期してないと使えない）
		/// </summary>
		public int ActionPointWithRecovery {
			get {
				// Counts whole 180-unit intervals since HealingHpDate. For example, NowHp 5, MaxHp
				// 10 and 400 elapsed give passed 2 and a result of 7, capped at MaxHp. When NowHp
				// is already above MaxHp, no recovery is added and the value is only clamped to
				// 0..999.
				var passed = (int)(ZALDENEXNetManager.SharedInstance.ServerTime - HealingHpDate) / 180;
				if (NowHp <= MaxHp){
					return Mathf.Clamp(NowHp + passed, 0, MaxHp);
				} else {
					return Mathf.Clamp(NowHp, 0, 999);
				}
			}
		}

		/// <summary>
		/// 行動pt回復するまでの時間（サーバーと同期してないと使えない）
		/// </summary>
		public ulong FullRecoveryTimeOfActionPoint {
			get {
				// Each missing point costs 180 units; for example, NowHp 7 and MaxHp 10 give
				// HealingHpDate + 540.
				ulong works = (ulong)((MaxHp - NowHp) * 180);
				return HealingHpDate + works;
			}
		}

		/// <summary>
		/// PTが回復しきってるかどうか
		/// </summary>
		public bool IsFullRecoveryOfActionPoint {
			get {
				return NowHp >= MaxHp;
			}
		}

		/// <summary>
		/// 回復計算の基準時間を計算の都合のいい形に更新する
		/// </summary>
		public void ResetHealingActionTime()
		{
			var passedTime = (int)(ZALDENEXNetManager.SharedInstance.ServerTime - HealingHpDate) / 180;
			// Moves the base forward by whole intervals only and keeps the remainder. With 400
			// elapsed it advances by 360, so 40 units still count toward the next point.
			HealingHpDate += (ulong)(passedTime * 180);
		}

		/// <summary>
		/// 復活までの残り秒（サーバーと同期してないと使えない）
		/// </summary>
		public float RestRecoverySec {
			get {
				ulong fullRecoveryTime = FullRecoveryTimeOfActionPoint;
				ulong serverTime = ZALDENEXNetManager.SharedInstance.ServerTime;
				if (fullRecoveryTime < serverTime){
					return 0;
				}

				// Gives the remainder until the next single point, not until full recovery: 500
				// units to full gives 500 % 180 = 140.
				return (int)(fullRecoveryTime - serverTime) % 180;
			}
		}

		/// <summary>
		/// 自分のステータスを見て自身を更新
		/// </summary>
		/// <param name="rocPlayerHp">ミッションプレイ終了時に送られてくる情報</param>
		public void UpdateFrom(RocPlayerHp rocPlayerHp)
		{
			NowHp = rocPlayerHp.NowHp;
			MaxHp = rocPlayerHp.MaxHp;
			HealingHpDate = (ulong)rocPlayerHp.HealingHpDate;
		}

		/// <summary>
		/// 自分のステータスを見て自身を更新
		/// </summary>
		/// <param name="rocMissionStep">ステップ終了時に送られてくる情報</param>
		public void UpdateFrom(RocMissionStep rocMissionStep)
		{
			NowHp = rocMissionStep.NowHp;
			MaxHp = rocMissionStep.NowMaxHp;
			HealingHpDate = rocMissionStep.HealingHpDate;
			MaxCard = rocMissionStep.NowMaxCard;
			MaxFriend = rocMissionStep.NowMaxFriend;
		}

		/// <summary>
		/// 自分のステータスを見て自身を更新
		/// </summary>
		/// <param name="ro">ステータス情報変化通知で送られてくる情報</param>
		public void UpdateFrom(RocPointInfo ro)
		{
			UpdateFromPointValueInfo(ro.Type, ro.NowPoint, ro.OldPoint);
		}

		/// <summary>
		/// 自分のステータスを見て自身を更新
		/// </summary>
		/// <param name="ro">ステータス情報変化通知で送られてくる情報</param>
		public void UpdateFrom(RocValueInfo ro)
		{
			UpdateFromPointValueInfo(ro.Type, ro.NowValue, ro.OldValue);
		}

		#region for pointvalue
		/// <summary>
		/// pointとvalueの可変情報から自身を更新
		/// </summary>
		/// <param name="type">ステータス情報変化通知で送られてくる情報</param>
		/// <param name="nowPoint">ステータス情報変化通知で送られてくる情報</param>
		/// <param name="oldPoint">ステータス情報変化通知で送られてくる情報</param>
		void UpdateFromPointValueInfo(int type, int nowPoint, int oldPoint)
		{
			switch( type ){
			case 10:
				// Rebasing before NowHp is replaced keeps ActionPointWithRecovery from adding the
				// intervals that passed before this notification on top of the new value. Type 10
				// is the only type handled; any other is logged and ignored, but the change event
				// still fires.
				ResetHealingActionTime();
				NowHp = nowPoint;
				break;
			default:
				Debug.LogError("未知の値：" + type);
				break;
			}
			
			SendChangeEvent();
		}
		#endregion for pointvalue

		/// <summary>
		/// プレイヤー情報を自身にマージ
		/// </summary>
		/// <param name="ro">RocGainPresentInfo</param>
		public void UpdateFrom(RocGainPresentInfo ro)
		{
		}

		/// <summary>
		/// プレイヤー情報を自身にマージ
		/// </summary>
		/// <param name="gainYP">ミッションプレイ終了時に送られてくる情報</param>
		public void UpdateFromGainYPValue(int gainYP)
		{
			//通知するだけ
			SendChangeEvent();
		}

		/// <summary>
		/// プレイヤー情報を自身にマージ
		/// </summary>
		/// <param name="cmd">コマンド</param>
		/// <param name="ro">フレンド情報増減通知で送られてくる情報（削除情報はここに含めない）</param>
		public void UpdateFrom(NetCommand cmd, RocFriendInfo ro)
		{
			SendChangeEvent();
		}

		/// <summary>
		/// プレイヤー情報を自身にマージ
		/// </summary>
		/// <param name="cmd">削除情報はここに含める</param>
		public void UpdateFromCommand(NetCommand cmd){
		}

		#endregion Extends Methods
	}
}
