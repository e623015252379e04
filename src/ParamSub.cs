/*
 * Adds up HP, MP, attack, defence, speed and intelligence over the filled slots of a deck and
 * counts those slots. The deck constructor fills the totals once; the parameterless one leaves
 * every total at zero.
 */
using System;
using UnityEngineObject = UnityEngine.Object;

public class ParamSub
{
	private int m_iHp=0;
	private int m_iMp=0;
	private int m_iAtk=0;
	private int m_iDef=0;
	private int m_iAgi=0;
	private int m_iInt=0;
	private int m_iNum=0;
	
	public ParamSub()
	{
	}
	
	public ParamSub( DeckInfo deck )
	{
		Update(deck);
	}

	public int HP{
		get{ return m_iHp; }
	}
	public int MP{
		get{ return m_iMp; }
	}
	public int ATK{
		get{ return m_iAtk; }
	}
	public int DEF{
		get{ return m_iDef; }
	}
	public int AGI{
		get{ return m_iAgi; }
	}
	public int INT{
		get{ return m_iInt; }
	}
	public int Num{
		get{ return m_iNum; }
	}
	
	private void Update( DeckInfo deck )
	{
		for( int i=0; i < DeckInfo.Capacity; i++ )
		{
			// Empty slots hold DeckInfo.InvalidId and add nothing to the totals or to Num.
			if( deck.CardIdx[i] == DeckInfo.InvalidId ){
				continue;
			}
			else
			{
				// 自身のパラメータを足す
				AddParam( GameMng.Inst.PlayerInfo.Card.GetCardByIdx(deck.CardIdx[i]) );
			}
		}
	}
	
	private void AddParam( CardInfo card )
	{
		m_iHp	+= card.HP;
		m_iMp	+= card.MP;
		m_iAtk	+= card.Atk;
		m_iDef	+= card.Def;
		// AGI is summed from the card's Spd.
		m_iAgi	+= card.Spd;
		m_iInt	+= card.Int;
		m_iNum ++;
	}
	
}
