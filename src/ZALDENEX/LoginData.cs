/*
 * Keeps the login account ID and player-creation state in the device key chain. The constructor
 * reads both, and a missing state defaults to New. A missing ID is taken from the PC record; if
 * that is also empty, a new UUID replaces it and is written back at once. Pack writes the current
 * values and Unpack rereads them.
 */
using System;
using MeldavelMC.Unity;
using ZALDENEX.Net;
using UnityEngine;

/// <summary>
/// 端末にKeyChainとして保存されるローカルログイン情報
/// </summary>
namespace ZALDENEX
{
	public class LoginData
	{
		public enum State
		{
			New,
			CreatedPlayer,
		}
	
		public LoginData()
		{
			NowState = State.New;
			ReadFromKeyChain();
		}

		public String AccountID
		{
			get;
			private set;
		}

		public String EncryptedAccountID
		{
			get {
				return ToEncryptStr( AccountID );
			}
		}

		public State		NowState
		{
			get;
			private set;
		}

		public void SetAccountID( String Id )
		{
			AccountID = Id;
		}

		public void ChangeState( State state )
		{
			NowState = state;
		}

		public void UpdateFrom( RocLogin ro )
		{
			// Dummy server responses leave the stored state unchanged.
			if ( ZALDENEXNetManager.SharedInstance.IsServerDummyResponse )
			{
				return;
			}

			if( ro.IsCreatePlayer > 0 )
			{
				ChangeState( State.CreatedPlayer );
			}
			else
			{
				ChangeState( State.New );
			}
		}

		public void Pack()
		{
			WriteToKeyChain();
		}

		public void Unpack()
		{
			ReadFromKeyChain();
		}

		public static void	ClearKeyChain()
		{
			KeyChainBinding.DeleteItem( ClientDefine.KeyAccountState );
			KeyChainBinding.DeleteItem( ClientDefine.KeyAccountID );
		}
		
		private string ToEncryptStr(string str)
		{		
			// 暗号化がかかってなかったから外しちゃった
			return str;
		}

		private void WriteToKeyChain()
		{
			// The state is stored as its integer, so New is "0" and CreatedPlayer is "1";
			// ReadFromKeyChain converts it back.
			KeyChainBinding.SetItem( ClientDefine.KeyAccountState, ( (int)NowState ).ToString() );
			KeyChainBinding.SetItem( ClientDefine.KeyAccountID, AccountID );
		}

		private void ReadFromKeyChain()
		{
			string state = KeyChainBinding.GetItem( ClientDefine.KeyAccountState );
			if( string.IsNullOrEmpty( state ) ) {
				NowState = State.New;
			} else {
				// Convert.ToInt32 throws FormatException when the stored text is not a number.
				NowState = (State)Convert.ToInt32( state );
			}

			LoadAccountID();
			if( string.IsNullOrEmpty( AccountID ) ) {
				// The generated ID is written to the key chain immediately, so later reads return
				// the same ID.
				AccountID = MCSystem.GenerateUUID();
				WriteToKeyChain();
			}
		}

		private void LoadAccountID()
		{
			AccountID = KeyChainBinding.GetItem( ClientDefine.KeyAccountID );
			if( string.IsNullOrEmpty( AccountID ) ) {
				AccountID = ZALDENEXApp.SharedInstance.LocalData.PCRecord.LoadRecord();
			}
		}
	}
}
