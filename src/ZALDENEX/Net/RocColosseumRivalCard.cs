/*
 * Holds one rival card's stats, abilities and first equipment slot, read from a positional
 * MessagePack array. Every integer field keeps its value XORed with the 32-bit mask 0x7D7D7D7D,
 * and each property XORs again on read. Because XOR with the same mask undoes itself, the pair
 * round-trips: setting Level to 5 stores 5 ^ mask, and reading it returns 5. Parse fills every
 * field by position through those setters, so callers only ever see plain values.
 * RocColosseumBattle builds its RivalCardList from element 10 of its own message by calling
 * MsgPackHelper.ParseArrayList with this type.
 */
using System;

namespace ZALDENEX.Net
{
	/// <summary>闘技場ライバルカード情報</summary>
	public class RocColosseumRivalCard : IMsgPack
	{
		/// <summary>8bit XOR value</summary>
		protected const byte XOR_BIT8 = 0x7D;
		/// <summary>16bit XOR value</summary>
		protected const ushort XOR_BIT16 = 0x7D7D;
		/// <summary>32bit XOR value</summary>
		protected const uint XOR_BIT32 = 0x7D7D7D7D;
		/// <summary>64bit XOR value</summary>
		protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;

		/// <summary>クラスコード</summary>
		// Class code.
		private Int32 _ClassCode;
		/// <summary>カードID</summary>
		// Card ID.
		private Int32 _Id;
		/// <summary>性格</summary>
		// Personality.
		private Int32 _Personality;
		/// <summary>レベル</summary>
		// Level.
		private Int32 _Level;
		/// <summary>HP</summary>
		// HP.
		private Int32 _ExtHp;
		/// <summary>MP</summary>
		// MP.
		private Int32 _ExtMp;
		/// <summary>攻撃力</summary>
		// Attack.
		private Int32 _ExtAtk;
		/// <summary>防御力</summary>
		// Defense.
		private Int32 _ExtDef;
		/// <summary>素早さ</summary>
		// Speed.
		private Int32 _ExtSpd;
		/// <summary>賢さ</summary>
		// Wisdom.
		private Int32 _ExtInt;
		/// <summary>第1アビリティ</summary>
		// 1st ability.
		private Int32 _Ability0;
		/// <summary>第2アビリティ</summary>
		// 2nd ability.
		private Int32 _Ability1;
		/// <summary>第3アビリティ</summary>
		// 3rd ability.
		private Int32 _Ability2;
		/// <summary>装備No1</summary>
		// Equip0.
		private Int32 _Equip0;
		/// <summary>装備No1レベル</summary>
		// Equip0 level.
		private Int32 _Equip0Level;

		/// <summary>クラスコード</summary>
		// Class code.
		public Int32 ClassCode				{ get { return( this._ClassCode ^ (Int32)0x7D7D7D7D ); } set { this._ClassCode = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>カードID</summary>
		// Card ID.
		public Int32 Id						{ get { return( this._Id ^ (Int32)0x7D7D7D7D ); } set { this._Id = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>性格</summary>
		// Personality.
		public Int32 Personality			{ get { return( this._Personality ^ (Int32)0x7D7D7D7D ); } set { this._Personality = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>レベル</summary>
		// Level.
		public Int32 Level					{ get { return( this._Level ^ (Int32)0x7D7D7D7D ); } set { this._Level = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>HP</summary>
		// HP.
		public Int32 ExtHp					{ get { return( this._ExtHp ^ (Int32)0x7D7D7D7D ); } set { this._ExtHp = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>MP</summary>
		// MP.
		public Int32 ExtMp					{ get { return( this._ExtMp ^ (Int32)0x7D7D7D7D ); } set { this._ExtMp = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>攻撃力</summary>
		// Attack.
		public Int32 ExtAtk					{ get { return( this._ExtAtk ^ (Int32)0x7D7D7D7D ); } set { this._ExtAtk = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>防御力</summary>
		// Defense.
		public Int32 ExtDef					{ get { return( this._ExtDef ^ (Int32)0x7D7D7D7D ); } set { this._ExtDef = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>素早さ</summary>
		// Speed.
		public Int32 ExtSpd					{ get { return( this._ExtSpd ^ (Int32)0x7D7D7D7D ); } set { this._ExtSpd = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>賢さ</summary>
		// Wisdom.
		public Int32 ExtInt					{ get { return( this._ExtInt ^ (Int32)0x7D7D7D7D ); } set { this._ExtInt = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>第1アビリティ</summary>
		// 1st ability.
		public Int32 Ability0				{ get { return( this._Ability0 ^ (Int32)0x7D7D7D7D ); } set { this._Ability0 = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>第2アビリティ</summary>
		// 2nd ability.
		public Int32 Ability1				{ get { return( this._Ability1 ^ (Int32)0x7D7D7D7D ); } set { this._Ability1 = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>第3アビリティ</summary>
		// 3rd ability.
		public Int32 Ability2				{ get { return( this._Ability2 ^ (Int32)0x7D7D7D7D ); } set { this._Ability2 = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>装備No1</summary>
		// Equip0.
		public Int32 Equip0					{ get { return( this._Equip0 ^ (Int32)0x7D7D7D7D ); } set { this._Equip0 = value ^ (Int32)0x7D7D7D7D; } }
		/// <summary>装備No1レベル</summary>
		// Equip0 level.
		public Int32 Equip0Level			{ get { return( this._Equip0Level ^ (Int32)0x7D7D7D7D ); } set { this._Equip0Level = value ^ (Int32)0x7D7D7D7D; } }

		/// <summary>オブジェクトから値を取得</summary>
		// Obtain the value from "obj".
		public void Parse( object[] obj )
		{
			// Positions are fixed, so obj needs at least 15 elements or indexing throws.
			// Convert.ToInt32 turns null into 0 and throws on values outside the Int32 range.
			// Assigning through the property rather than the backing field is what applies the
			// mask.
			this.ClassCode				= Convert.ToInt32( obj[ 0] );
			this.Id						= Convert.ToInt32( obj[ 1] );
			this.Personality			= Convert.ToInt32( obj[ 2] );
			this.Level					= Convert.ToInt32( obj[ 3] );
			// Elements 4 to 9 are the six Ext stats in the order HP, MP, attack, defense, speed,
			// wisdom. All six are Int32, so reordering these lines would swap stats without any
			// error.
			this.ExtHp					= Convert.ToInt32( obj[ 4] );
			this.ExtMp					= Convert.ToInt32( obj[ 5] );
			this.ExtAtk					= Convert.ToInt32( obj[ 6] );
			this.ExtDef					= Convert.ToInt32( obj[ 7] );
			this.ExtSpd					= Convert.ToInt32( obj[ 8] );
			this.ExtInt					= Convert.ToInt32( obj[ 9] );
			// Elements 10 to 12 go to Ability0, Ability1 and Ability2 in that order.
			this.Ability0				= Convert.ToInt32( obj[10] );
			this.Ability1				= Convert.ToInt32( obj[11] );
			this.Ability2				= Convert.ToInt32( obj[12] );
			// Elements 13 and 14 pair the equipment with its level. No later slots are read, so
			// any extra trailing elements in obj are ignored.
			this.Equip0					= Convert.ToInt32( obj[13] );
			this.Equip0Level			= Convert.ToInt32( obj[14] );
		}
	}
}
