/*
 * Shows the month in which the current login bonus starts. It looks up the bonus master by the
 * player's template id and converts the start time to a DateTime. It then activates only the
 * Text_N sprite for that month and deactivates the other eleven.
 */
using System;
using UnityEngine;
using ZALDENEX.Net;

// 現在の月を表示
public class TUIMonth : MCView
{
	int MONTH_NUM = 12;
	public TUIMonth()
	{

	}

	public void Init(  )
	{
		int templateID = GameMng.Inst.PlayerInfo.Present.GetLoginBonusTemaplteaID();
		Tm_loginbonus_list loginbonusData = ZALDENEXApp.SharedInstance.ParamManager.GetTmLoginBonusList( templateID , true);

		DateTime dt = ZALDENEX.UnixTimeHelper.GetDateTimeBigInt20Decimal( loginbonusData.start_datetime );
		string key =  "Text_" + dt.Month;

		InitInternalSprite();
		// Sprite names run from Text_1 to Text_12 without padding, matching the key built from
		// dt.Month; March gives Text_3. Each sprite is enabled only when its object is active.
		for( int loop = 0; loop < MONTH_NUM; loop++ ){
			string name = "Text_" + (loop + 1);
			Sprites[name].gameObject.SetActive( name.Equals( key ) );
			Sprites[ name ].enabled = Sprites[name].gameObject.activeSelf; 
		}
	}

	void Start()
	{

	}

	void Update()
	{

	}
}
