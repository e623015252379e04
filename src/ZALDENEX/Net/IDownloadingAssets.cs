using System;



namespace ZALDENEX.Net
{
	/// <summary>
	/// Both methods that take a callback report success through the bool.
	/// </summary>
	public interface IDownloadingAssets
	{
		/// <summary>
		/// Pack_C/VersionList.pdb を落とす
		/// </summary>
		void DownloadVersionList( PackDataVersionListDB versionDB, Action<bool> didEnd );

		/// <summary>
		/// ダウンロード残量数を確認する
		/// progressRate,progressNum
		/// </summary>
		void CheckDownloadingNum( DownloadingProgessData progressData );

		/// <summary>
		/// 初期データー落とし
		/// 更新があったら、データー落とす
		/// </summary>
		void BootLoad( DownloadingProgessData progressData, Action<bool> didEnd );
	}
}
