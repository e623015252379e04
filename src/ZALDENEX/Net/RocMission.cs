#pragma warning disable 0282
using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Mission progress record. Every field is masked, including the junction data.
	/// </summary>
	public class RocMission : IMsgPack
	{
		protected const byte XOR_BIT8  = (byte)0x7D;
		protected const ushort XOR_BIT16 = (ushort)0x7D7D;
		protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
		protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;

		public RocMission(){}

		private Int32 _ClassCode;				///<summary>引当先のクラスID	</summary>
		/// <summary>
		/// 引当先のクラスID	
		/// </summary>
		/// <value>The type of the class.</value>
		public Int32 ClassCode
		{
			get { return _ClassCode ^ (Int32)0x7D7D7D7D; }
			set { this._ClassCode = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _MissionScenarioId;				///<summary>ミッションシナリオID	</summary>
		/// <summary>
		/// ミッションシナリオID	
		/// </summary>
		/// <value>The mission scenario identifier.</value>
		public Int32 MissionScenarioId
		{
			get { return _MissionScenarioId ^ (Int32)0x7D7D7D7D; }
			set { this._MissionScenarioId = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _QuestTemplateId;				///<summary>クエストテンプレートID	</summary>
		/// <summary>
		/// クエストテンプレートID	
		/// </summary>
		/// <value>The quest template identifier.</value>
		public Int32 QuestTemplateId
		{
			get { return _QuestTemplateId ^ (Int32)0x7D7D7D7D; }
			set { this._QuestTemplateId = value ^ (Int32)0x7D7D7D7D; }
		}
		/// <summary>
		/// Each property reads the same way: the field holds the value XOR 0x7D7D7D7D. For example,
		/// Floor 3 is stored as 0x7D7D7D7E.
		/// </summary>
		private Int32 _Floor;				///<summary>階			</summary>
		/// <summary>
		/// 階			
		/// </summary>
		/// <value>The floor.</value>
		public Int32 Floor
		{
			get { return _Floor ^ (Int32)0x7D7D7D7D; }
			set { this._Floor = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _HexIndex;				///<summary>ヘキサインデックス	</summary>
		/// <summary>
		/// ヘキサインデックス	
		/// </summary>
		/// <value>The index of the hex.</value>
		public Int32 HexIndex
		{
			get { return _HexIndex ^ (Int32)0x7D7D7D7D; }
			set { this._HexIndex = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _ClearCount;				///<summary>クリア回数	</summary>
		/// <summary>
		/// クリア回数	
		/// </summary>
		/// <value>The clear count.</value>
		public Int32 ClearCount
		{
			get { return _ClearCount ^ (Int32)0x7D7D7D7D; }
			set { this._ClearCount = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _State;				///<summary>状態		</summary>
		/// <summary>
		/// 状態		
		/// </summary>
		/// <value>The state.</value>
		public Int32 State
		{
			get { return _State ^ (Int32)0x7D7D7D7D; }
			set { this._State = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _BywayLeastCount;				///<summary>わき道最少発生回数	</summary>
		/// <summary>
		/// わき道最少発生回数	
		/// </summary>
		/// <value>The byway least count.</value>
		public Int32 BywayLeastCount
		{
			get { return _BywayLeastCount ^ (Int32)0x7D7D7D7D; }
			set { this._BywayLeastCount = value ^ (Int32)0x7D7D7D7D; }
		}
		/// <summary>
		/// There are three junctions, but only junction 0 carries a hex index. Junctions 1 and 2
		/// have only a state and a count.
		/// </summary>
		private Int32 _Junction0State;				///<summary>連絡通路０01　状態		</summary>
		/// <summary>
		/// 連絡通路０01　状態		
		/// </summary>
		/// <value>The junction0 state.</value>
		public Int32 Junction0State
		{
			get { return _Junction0State ^ (Int32)0x7D7D7D7D; }
			set { this._Junction0State = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _Junction0LeastCount;				///<summary>連絡通路０02　発生回数	</summary>
		/// <summary>
		/// 連絡通路０02　発生回数	
		/// </summary>
		/// <value>The junction0 least count.</value>
		public Int32 Junction0LeastCount
		{
			get { return _Junction0LeastCount ^ (Int32)0x7D7D7D7D; }
			set { this._Junction0LeastCount = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _Junction0HexIndex;				///<summary>連絡通路０03　通路ヘックス番号		</summary>
		/// <summary>
		/// 連絡通路０03　通路ヘックス番号		
		/// </summary>
		/// <value>The index of the junction0 hex.</value>
		public Int32 Junction0HexIndex
		{
			get { return _Junction0HexIndex ^ (Int32)0x7D7D7D7D; }
			set { this._Junction0HexIndex = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _Junction1State;				///<summary>連絡通路１01　状態		</summary>
		/// <summary>
		/// 連絡通路１01　状態		
		/// </summary>
		/// <value>The junction1 state.</value>
		public Int32 Junction1State
		{
			get { return _Junction1State ^ (Int32)0x7D7D7D7D; }
			set { this._Junction1State = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _Junction1LeastCount;				///<summary>連絡通路１02　発生回数	</summary>
		/// <summary>
		/// 連絡通路１02　発生回数	
		/// </summary>
		/// <value>The junction1 least count.</value>
		public Int32 Junction1LeastCount
		{
			get { return _Junction1LeastCount ^ (Int32)0x7D7D7D7D; }
			set { this._Junction1LeastCount = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _Junction2State;				///<summary>連絡通路２01　状態		</summary>
		/// <summary>
		/// 連絡通路２01　状態		
		/// </summary>
		/// <value>The junction2 state.</value>
		public Int32 Junction2State
		{
			get { return _Junction2State ^ (Int32)0x7D7D7D7D; }
			set { this._Junction2State = value ^ (Int32)0x7D7D7D7D; }
		}
		private Int32 _Junction2LeastCount;				///<summary>連絡通路２02　発生回数	</summary>
		/// <summary>
		/// 連絡通路２02　発生回数	
		/// </summary>
		/// <value>The junction2 least count.</value>
		public Int32 Junction2LeastCount
		{
			get { return _Junction2LeastCount ^ (Int32)0x7D7D7D7D; }
			set { this._Junction2LeastCount = value ^ (Int32)0x7D7D7D7D; }
		}
		/// <summary>
		/// Parse the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public void Parse(object[] obj)
		{
			this.ClassCode = Convert.ToInt32(obj[0]);			//ClassCode;			//引当先のクラスID
			this.MissionScenarioId = Convert.ToInt32(obj[1]);			//MissionScenarioId;			//ミッションシナリオID
			this.QuestTemplateId = Convert.ToInt32(obj[2]);			//QuestTemplateId;			//クエストテンプレートID
			this.Floor = Convert.ToInt32(obj[3]);			//Floor;			//階
			this.HexIndex = Convert.ToInt32(obj[4]);			//HexIndex;			//ヘキサインデックス
			this.ClearCount = Convert.ToInt32(obj[5]);			//ClearCount;			//クリア回数
			this.State = Convert.ToInt32(obj[6]);			//State;			//状態
			this.BywayLeastCount = Convert.ToInt32(obj[7]);			//BywayLeastCount;			//わき道最少発生回数
			// Slots 8 to 10 belong to junction 0, slots 11 and 12 to junction 1, and slots 13 and
			// 14 to junction 2.
			this.Junction0State = Convert.ToInt32(obj[8]);			//Junction0State;			//連絡通路０01　状態
			this.Junction0LeastCount = Convert.ToInt32(obj[9]);			//Junction0LeastCount;			//連絡通路０02　発生回数
			this.Junction0HexIndex = Convert.ToInt32(obj[10]);			//Junction0HexIndex;			//連絡通路０03　通路ヘックス番号
			this.Junction1State = Convert.ToInt32(obj[11]);			//Junction1State;			//連絡通路１01　状態
			this.Junction1LeastCount = Convert.ToInt32(obj[12]);			//Junction1LeastCount;			//連絡通路１02　発生回数
			this.Junction2State = Convert.ToInt32(obj[13]);			//Junction2State;			//連絡通路２01　状態
			// Index 14 is the last slot read, so the array needs at least 15 entries.
			this.Junction2LeastCount = Convert.ToInt32(obj[14]);			//Junction2LeastCount;			//連絡通路２02　発生回数
		}	
	}
}
#pragma warning restore 0169,0282
