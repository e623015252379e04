using System.IO;
using MeldavelMC.Unity;
using Xunit;
using ZALDENEX;

namespace ZALDENEXTests
{
	// The local save data as ZALDENEXApp.Start and StartBootLoadEx use it.
	public class LocalDataTests : TestBase
	{
		static LocalData Load()
		{
			LocalData data = new LocalData();
			data.Init();
			data.ReadFromFile();
			return data;
		}

		[Fact]
		public void SettingsSurviveARestartAndAMissingFileIsRebuilt()
		{
			// A known account: the id is in the key chain (a new one would come from ZALDENEXApp's PCRecord).
			KeyChainBinding.Init( MCSystem.PermanentDirectoryPath, "KEYCHAIN_KEY_PLACEHOLDER" );
			KeyChainBinding.SetItem( ClientDefine.KeyAccountID, "acc-1" );
			LocalData first = Load();
			Assert.True( File.Exists( ClientDefine.SaveDataDirectoryPath + "/0003.dat" ) );
			Assert.True( File.Exists( ClientDefine.SaveDataDirectoryPath + "/0004.dat" ) );	// the quest part too, on the first run
			first.Config.BGMVol = 0.25f;
			first.Config.MsgSpd = 3;
			first.WriteToConfigFile();

			LocalData second = Load();
			Assert.Equal( 0.25f, second.Config.BGMVol );
			Assert.Equal( 3, second.Config.MsgSpd );
			Assert.Equal( "acc-1", second.Login.AccountID );

			File.Delete( ClientDefine.SaveDataDirectoryPath + "/0003.dat" );
			LocalData third = Load();
			Assert.Equal( new ConfigData().BGMVol, third.Config.BGMVol );
			Assert.True( File.Exists( ClientDefine.SaveDataDirectoryPath + "/0003.dat" ) );
		}
	}
}
