/*
 * Holds the game's local save sections and the PCRecord. Init creates all of them and must be
 * called before ReadFromFile or any WriteTo method. ReadFromFile runs on one of two paths. On the
 * first run, when the save directory is missing, it creates the directory and writes every
 * section's defaults. Otherwise it loads each section and writes defaults for any section whose
 * file is missing. The non-login sections are packed as MessagePack object arrays into numbered
 * .dat files through MCEncryptHelper with PACK_KEY. Login stores itself through its own Pack and
 * Unpack.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Ionic.Zlib;
using MeldavelMC.Unity.IO;

namespace ZALDENEX
{
	public class LocalData
	{
		public LocalData()
		{ }

		public LoginData Login { get; private set; }

		public ConfigData Config { get; private set; }

		public AchievementData Achievement { get; private set; }

		public QuestData Quest { get; private set; }

		public TutorialData Tutorial { get; private set; }

		public GameData GameData { get; private set; }
		
		private readonly string PACK_KEY = "PACK_KEY_PLACEHOLDER";
		
		public void Init()
		{
			// Creating the PCRecord reads the Android ID and sets up its directory during Init.
			PCRecord = new PCRecord();
			
			Login = new LoginData();
			Config = new ConfigData();
			Achievement = new AchievementData();
			Quest = new QuestData();
			Tutorial = new TutorialData();
			GameData = new GameData();
		}

		public PCRecord PCRecord { get; private set; }

		public void ReadFromFile()
		{
			if( !ZALDENEX.IO.Directory.Exists(ClientDefine.SaveDataDirectoryPath) )
			{
				ZALDENEX.IO.Directory.CreateDirectory(ClientDefine.SaveDataDirectoryPath);
				
				// Every section still holds its constructor defaults here, so these writes create
				// baseline files for all of them.
				WriteToLoginFile();
				WriteToConfigFile();
				WriteToGameData();
				// Set before WriteToQuestData, which otherwise returns without writing.
				Quest.FileReaded = true;
				WriteToQuestData();
				WriteToTutorialData();
				WriteToAchievementData();
			}
			else
			{
				// Login does not go through the existence check, because LoginData.Unpack handles
				// its own file.
				ReadFromLoginFileEx();
				ReadFromFile(FileConfigName, ReadFromConfigFileEx, WriteToConfigFile);
				ReadFromFile(FileGameDataName, ReadFromGameDataEx, WriteToGameData);
				Quest.FileReaded = true;
				// If 0004.dat is missing, WriteToQuestData writes the defaults because FileReaded
				// is already true.
				ReadFromFile(FileQuestDataName, ReadFromQuestDataEx, WriteToQuestData);
				ReadFromFile(FileTutorialDataName, ReadFromTutorialDataEx, WriteToTutorialData);
				ReadFromFile(FileAchieveDataName, ReadFromAchieveDataEx, WriteToAchievementData);
			}
		}
		
		/// <summary>
		/// Runs exactly one of the two actions and returns whether the file existed. For example,
		/// if 0003.dat is missing, WriteToConfigFile writes the default Config and the method
		/// returns false.
		/// </summary>
		private bool ReadFromFile( string filePath, Action existFunc, Action missingFunc )
		{
			if( !IsFileExist(filePath) )
			{
				if( missingFunc != null )
				{
					missingFunc();
				}
				
				return false;
			}
			
			if( existFunc != null )
			{
				existFunc();
			}
			
			return true;
		}

		public void WriteToLoginFile()
		{
			Login.Pack();
		}

		public void WriteToGameData()
		{
			List<object> result = GameData.Pack();
			// GameData.Pack already returns the full field list, so it is written as is.
			// ReadFromGameDataEx passes the raw bytes back to GameData.Unpack.
			WriteToFile(FileGameDataName, result.ToArray());
		}

		public void WriteToQuestData()
		{
			// In this class, FileReaded is set on both branches of ReadFromFile.
			if( !Quest.FileReaded )
			{
				return;
			}
			
			List<object> packList = new List<object>();
			// Wrapped as a one-element array; ReadFromQuestDataEx reads it back from packList[0].
			packList.Add(Quest.Pack());
			
			WriteToFile(FileQuestDataName, packList.ToArray());
		}

		public void WriteToTutorialData()
		{
			List<object> packList = new List<object>();
			packList.Add(Tutorial.Pack());
			
			WriteToFile(FileTutorialDataName, packList.ToArray());
		}

		public void WriteToAchievementData()
		{
			List<object> packList = new List<object>();
			packList.Add(Achievement.Pack());
			
			WriteToFile(FileAchieveDataName, packList.ToArray());
		}

		public void WriteToConfigFile()
		{
			List<object> packList = new List<object>();
			packList.Add(Config.Pack());

			WriteToFile(FileConfigName, packList.ToArray());
		}
		
		public void SavePlayerData()
		{
			// The state is changed before writing, so the saved login file holds CreatedPlayer;
			// then the device record stores the account ID.
			Login.ChangeState(LoginData.State.CreatedPlayer);
			WriteToLoginFile();
			
			PCRecord.SaveRecord();
		}

		#region プロパティ
		private string FileGameDataName { get { return ClientDefine.SaveDataDirectoryPath + "/" + "0002.dat"; } }

		private string FileConfigName { get { return ClientDefine.SaveDataDirectoryPath + "/" + "0003.dat"; } }

		private string FileQuestDataName { get { return ClientDefine.SaveDataDirectoryPath + "/" + "0004.dat"; } }

		private string FileTutorialDataName { get { return ClientDefine.SaveDataDirectoryPath + "/" + "0005.dat"; } }

		private string FileAchieveDataName { get { return ClientDefine.SaveDataDirectoryPath + "/" + "0006.dat"; } }

		#endregion

		#region メソッド
		// ファイルの読込
		private void ReadFromLoginFileEx()
		{
			Login.Unpack();
		}
		
		private void ReadFromGameDataEx()
		{
			byte[] data = ReadFromFile(FileGameDataName);
			GameData.Unpack(data);
		}

		private void ReadFromQuestDataEx()
		{
			byte[] data = ReadFromFile(FileQuestDataName);
			object[] packList = MsgPackHelper.Unpack(data);
			Quest.Unpack(packList[0] as object[]);
		}

		private void ReadFromTutorialDataEx()
		{
			byte[] data = ReadFromFile(FileTutorialDataName);
			object[] packList = MsgPackHelper.Unpack(data);
			// If the first element is not an object array, the cast yields null and
			// TutorialData.Unpack leaves its flags unchanged.
			Tutorial.Unpack(packList[0] as object[]);
		}

		private void ReadFromAchieveDataEx()
		{
			byte[] data = ReadFromFile(FileAchieveDataName);
			object[] packList = MsgPackHelper.Unpack(data);
			Achievement.Unpack(packList[0] as object[]);
		}

		private void ReadFromConfigFileEx()
		{
			byte[] data = ReadFromFile(FileConfigName);
			object[] packList = MsgPackHelper.Unpack(data);

			// Reads entries in packed order; Config is the only entry.
			int index = 0;
			Config.Unpack(packList[index++] as object[]);
		}

		// ファイルの存在確認
		private bool IsFileExist( string filePath)
		{
			return ZALDENEX.IO.File.Exists(filePath);
		}

		// ファイルへ保存
		private void WriteToFile( string filePath, object[] objList )
		{
			try
			{
				byte[] data = new MsgPack.BoxingPacker().Pack(objList);

				// Errors are handed to the app's SetError instead of being rethrown, so callers
				// continue.
				MCEncryptHelper.WriteToFile(data, PACK_KEY, filePath);
			}
			catch (Exception ex)
			{
				ZALDENEXApp.SharedInstance.SetError(ex);
			}
		}

		// ファイルから読込
		private byte[] ReadFromFile(string filePath)
		{
			// Uses the same key as WriteToFile, so it can read only files that WriteToFile wrote.
			return MCEncryptHelper.ReadFromFile(PACK_KEY, filePath);
		}
		#endregion
	}
}
