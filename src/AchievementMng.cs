/*
 * Login writes the current achievements to local data and then reports true to didEnd if one was
 * given.
 */
using System;

/// <summary>
/// 実績の管理。Android版には実績サービスが無く、実績は端末のセーブ(AchievementData)にだけ残る。
/// ログイン時にその時点の実績を書き出す。
/// </summary>
public class AchievementMng
{
	public void Login( Action<bool> didEnd )
	{
		ZALDENEXApp.SharedInstance.LocalData.WriteToAchievementData();
		if( didEnd != null )
		{
			didEnd( true );
		}
	}
}
