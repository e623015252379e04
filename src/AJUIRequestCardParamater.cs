/*
 * Shows the six stats of a card attachment as label text, with the stat names tinted by the card's
 * personality. SetCard picks a stat source by level, scales it by personality ratios where needed,
 * writes the numbers through SetParamater and then colors the name sprites. The static helpers are
 * shared: one scales stats by personality, and the others color sprites.
 */
using UnityEngine;

public class AJUIRequestCardParamater : MCView
{
	public virtual void Init()
	{
		InitInternalLabel( false );
		// Starts with every stat at 0.
		SetCard( null, 0, 0 );
	}

	public static void SetParamsOnPersonal( ref int Hp, ref int Mp, ref int Atk, ref int Def, ref int Spd, ref int Int, int personalty )
	{
		ZALDENEX.Net.Tm_card_personality_list personality =
			ZALDENEXApp.SharedInstance.ParamManager.GetTmCardPersonalityList( personalty );
		// Ratios are percentages and the result is truncated: Hp 1000 with ratio 110 gives 1100,
		// and Atk 155 with ratio 90 gives 139.5, stored as 139.
		Hp = ( int )( Hp * personality.ratio_hp * 0.01 );
		Mp = ( int )( Mp * personality.ratio_mp * 0.01 );
		Atk = ( int )( Atk * personality.ratio_atk * 0.01 );
		Def = ( int )( Def * personality.ratio_def * 0.01 );
		Spd = ( int )( Spd * personality.ratio_spd * 0.01 );
		Int = ( int )( Int * personality.ratio_int * 0.01 );
	}

	public static void SetParamsOnPersonalColor( UISprite lvspr, UISprite typespr )
	{
		// Both sprites get the neutral color that a ratio of exactly 100 gets.
		Color colorplas = new Color( 0.3882f, 1, 0.6901f );
		lvspr.color = colorplas;
		typespr.color = colorplas;

	}

	public static void SetParamsOnPersonalColor( UISprite hpspr, UISprite mpspr, UISprite atkspr, UISprite defspr, UISprite spdspr, UISprite intspr, int personalty )
	{

		ZALDENEX.Net.Tm_card_personality_list personality =
			ZALDENEXApp.SharedInstance.ParamManager.GetTmCardPersonalityList( personalty );
		Color colorplas = new Color( 0.3882f, 1, 0.6901f );
		Color colorplus = new Color( 0.3686f, 0.7568f, 1 );
		Color colorminus = new Color( 1, 0.3529f, 0.2666f );
		// Below 100 gets the minus color, above 100 the plus color, and exactly 100 the third
		// color.
		hpspr.color = personality.ratio_hp < 100 ? colorminus : personality.ratio_hp > 100 ? colorplus : colorplas;
		mpspr.color = personality.ratio_mp < 100 ? colorminus : personality.ratio_mp > 100 ? colorplus : colorplas;
		atkspr.color = personality.ratio_atk < 100 ? colorminus : personality.ratio_atk > 100 ? colorplus : colorplas;
		defspr.color = personality.ratio_def < 100 ? colorminus : personality.ratio_def > 100 ? colorplus : colorplas;
		spdspr.color = personality.ratio_spd < 100 ? colorminus : personality.ratio_spd > 100 ? colorplus : colorplas;
		intspr.color = personality.ratio_int < 100 ? colorminus : personality.ratio_int > 100 ? colorplus : colorplas;

	}
	public virtual void SetCard( AttachmentInfo info, int personalty, int level)
	{
		// No info or a non-card shows zeros and leaves sprite colors unchanged.
		if ( info == null || !info.isCard )
		{
			SetParamater( 0, 0, 0, 0, 0, 0 );
			return;
		}
		// -1 means unset: personality falls back to 0 and level to 1.
		if ( personalty == -1 )
		{
			personalty = 0;
		}
		if ( level == -1 )
		{
			level = 1;
		}
		int hp, mp, atk, def, spd, intt;
		intt = 0;
		if ( level == 2 )//transmigration Max status
		{
			hp = info.Card.BaseCard.MaxHP;
			mp = info.Card.BaseCard.MaxMP;
			atk = info.Card.BaseCard.MaxAtk;
			def = info.Card.BaseCard.MaxDef;
			spd = info.Card.BaseCard.MaxSpd;
			intt = info.Card.BaseCard.MaxInt;

			SetParamsOnPersonal( ref hp, ref mp, ref atk, ref def, ref spd, ref intt, personalty );
		}
		else if ( level == 3 )// status of transmigration level 1 max
		{
			// Level 3 simulates the card at its max level after transmigration; personality goes
			// into Simulate, so no extra scaling is applied afterwards.
			CardInfo simu =
				CardInfo.Simulate( info.Card, CardInfo.GetLevelMaxAfterTransmigration( info.Card.BaseCard.TemplateID ) , personalty );
			hp = simu.HP;
			mp = simu.MP;
			atk = simu.Atk;
			def = simu.Def;
			spd = simu.Spd;
			intt = simu.Int;
		}
		else//general status max
		{
			// Any other level, including 1 and 0, uses base stats scaled by personality.
			hp = info.Card.BaseCard.BaseHP;
			mp = info.Card.BaseCard.BaseMP;
			atk = info.Card.BaseCard.BaseAtk;
			def = info.Card.BaseCard.BaseDef;
			spd = info.Card.BaseCard.BaseSpd;
			intt = info.Card.BaseCard.BaseInt;

			SetParamsOnPersonal( ref hp, ref mp, ref atk, ref def, ref spd, ref intt, personalty );
		}

		SetParamater( hp, mp, atk, def, spd, intt );
		
		SetParamsOnPersonalColor(Sprites["Text_HP_S"],Sprites["Text_Mp_S"],Sprites["Text_Attack_S"],Sprites["Text_Defense_S"],Sprites["Text_Speed_S"],Sprites["Text_Int_S"],personalty);
	}


	protected virtual void SetParamater( int HP, int MP, int ATK, int DEF, int SPD, int INT )
	{
		// Localizing first resets each label's text before the value is appended after a colon.
		var loc = transform.GetComponentsInChildren<UILocalize>();
		foreach ( var btn in loc )
		{
			btn.Localize();
		}

		// シミュレートしたパラメータに差し替える
		var hpLabel = Labels["sub_hp"];
		hpLabel.text = hpLabel.text + ":" + HP.ToString();

		var mpLabel = Labels["sub_mp"];
		mpLabel.text = mpLabel.text + ":" + MP.ToString();
		var atkLabel = Labels["sub_atk"];
		atkLabel.text = atkLabel.text + ":" + ATK.ToString();
		var defLabel = Labels["sub_def"];
		defLabel.text = defLabel.text + ":" + DEF.ToString();
		var spdLabel = Labels["sub_spd"];
		spdLabel.text = spdLabel.text + ":" + SPD.ToString();
		var intLabel = Labels["sub_int"];
		intLabel.text = intLabel.text + ":" + INT.ToString();
	}
}
