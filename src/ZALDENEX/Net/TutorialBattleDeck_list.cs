using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// One scripted rival of the arena tutorial: its name (a localization key), character icon and
	/// attack average.
	/// </summary>
	public class TutorialBattleDeck_list : IMsgPack
	{
		public string enemy_name;
		public int enemy_chara_id;
		public int enemy_attack;

		public void Parse( object[] obj )
		{
			enemy_name = System.Text.Encoding.UTF8.GetString( obj[0] as byte[] );
			enemy_chara_id = Convert.ToInt32( obj[1] );
			enemy_attack = Convert.ToInt32( obj[2] );
		}
	}
}
