/*
 * Holds the deposit total and list from the latest reply. Init and UpdateFrom keep DepositList
 * non-null by falling back to an empty array, while Dispose sets it to null.
 */
using ZALDENEX.Net;

/// <summary>
/// 預かりコイン(分割で受け取るコイン)の残り
/// </summary>
public class PlayerCoinDepositInfo
{
	/// <summary>受け取り待ちの残り合計</summary>
	public int RemainingCountTotal { get; private set; }

	public RocCoinDeposit[] DepositList { get; private set; }

	public void Init()
	{
		RemainingCountTotal = 0;
		DepositList = new RocCoinDeposit[0];
	}

	public void Dispose()
	{
		DepositList = null;
	}

	public void UpdateFrom( RocCoinDepositList roc )
	{
		RemainingCountTotal = roc.RemainingCountTotal;
		DepositList = roc.CoinDepositList != null ? roc.CoinDepositList : new RocCoinDeposit[0];
	}
}
