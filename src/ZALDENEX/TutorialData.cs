/*
 * Keeps 11 tutorial-completion flags indexed by ETutorial and stores them as an 11-element boolean
 * array. SetFlag can only set a flag to true; flags are cleared only by Init and Unpack.
 */
using System;
using MsgPack;
using MsgPack.Serialization;

namespace ZALDENEX
{
	public class TutorialData : IMsgPackSerializable
	{
		bool[] m_IsEndTutorial = new bool[ 11 ];

		public TutorialData()
		{
			Init();
		}
		
		public void Dump()
		{
			string	work	= "IsEndTutorial : \n";
			for( int i = 0; 11 > i; i++ )
			{
				work += m_IsEndTutorial[i].ToString() + ", ";
			}
		}
		
		/// <summary>
		/// チュートリアル終了フラグを取得する
		/// </summary>
		public bool GetFlag( ETutorial tutorial )
		{
			// The enum value is used directly as the index, so any value of 11 or more throws
			// IndexOutOfRangeException.
			return m_IsEndTutorial[ (int)tutorial ];
		}
		
		/// <summary>
		/// チュートリアル終了フラグを設定する
		/// </summary>
		/// <param name="tutorial"></param>
		public void SetFlag( ETutorial tutorial )
		{
			m_IsEndTutorial[ (int)tutorial ] = true;
		}

		/// <summary>
		/// MessagePackへPack化
		/// </summary>
		public object[] Pack()
		{
			object[] bufList = new object[ 11 ];
			for( int i = 0; 11 > i; i++ )
			{
				bufList[ i ] = m_IsEndTutorial[i];
			}
			return bufList;
		}


		public void Unpack( object[] list )
		{
			if( list == null
			||	list.Length == 0 )
			{
				// Null or empty input leaves the current flags as they are.
				return;
			}

			for( int i = 0; 11 > i; i++ )
			{
				// A shorter list clears the flags it lacks; with 8 entries, flags 8 to 10 become
				// false.
				if( list.Length <= (int)i )
				{
					m_IsEndTutorial[ i ] = false;
					continue;
				}

				// Convert.ToBoolean also accepts numbers, where any nonzero value becomes true.
				m_IsEndTutorial[ i ] = System.Convert.ToBoolean( list[ i ] );
			}
		}

		private void Init()
		{
			for( int i = 0; 11 > i; i++ )
			{
				m_IsEndTutorial[ i ] = false;
			}
		}
	}
}
