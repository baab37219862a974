/*
 * Data holders for the card game: chips with a kind and a value; cards with a kind, a value, a
 * selection flag and an extra virtual value; and players with server-supplied profile data, a
 * seat, a card count, a card list and nineteen probability slots. The Clone methods copy value
 * fields into new objects.
 */
using System.Collections.Generic;

namespace MagicJoker{

public class ChipClass{
	private int m_Kind;
	private int m_Value;

	public ChipClass(int kind, int value){
		m_Kind = kind;
		m_Value = value;
	}
	public 	int GetChipKind()			{			return m_Kind;		}
	public 	int GetChipValue()			{			return m_Value;		}
	
	public 	void SetChipKind(int kind)	{			m_Kind = kind;		}
	public 	void SetChipValue(int value){			m_Value = value;	}
}

public class CardClass{
	private CardKind m_Kind;
	private int m_Value;
	private bool m_Selected;

	private int m_VirtualValue;	// This Variable is used for additional value when you see some cards. e.g) Player One has JJ and he wants to know how strong they are. 

	public CardClass(CardKind kind, int value)
	{
		m_Kind = kind;
		m_Value = value;
		m_Selected = false;
	}
	// Method
	public 	CardClass Clone()
	{
		// Copies kind, value and virtual value; the constructor leaves the clone unselected.
		CardClass ret = new CardClass(m_Kind, m_Value);
		ret.SetVirtualValue(m_VirtualValue);

		return ret;
	}
	
	public 	CardKind GetCardKind()			{			return m_Kind;								}
	public 	int GetCardValue()				{			return m_Value;								}
	
	public 	void SetCardValue(int value)	{			m_Value = value;							}
	
	public 	bool GetIsTSelected()				{			return m_Selected;						}

	/// <summary>
	/// Toggles rather than sets, so two calls leave the card unselected.
	/// </summary>
	public 	void SetIsSelected()				{			m_Selected = !m_Selected;				}

	public 	void ResetSelected()				{			m_Selected = false;						}

	public 	int GetVirtualValue()					{			return m_VirtualValue;					}

	public 	void SetVirtualValue(int value)			{			m_VirtualValue = value;					}
}

public class PlayerClass{
	private int m_UserId;	// From the server

	private string m_Name;	// From the server
	private bool m_sex;		// From the server TRUE is man FALSE is woman
	private int m_money;	// From the server
	private int m_exp;		// From the server
	/// <summary>
	/// Fixed at 19 entries; GetProbability and SetProbability index it directly, so an index
	/// outside 0–18 throws IndexOutOfRangeException.
	/// </summary>
	private float [] m_Probability = new float[19];
	
	private int m_siteNum = -1;

	// The number of cards this player has
	private int m_remainCardNum;
	
	/// <summary>
	/// Starts as an empty list; SetCards stores the caller's list and GetCards returns that same
	/// list, so changes made through either one are shared.
	/// </summary>
	List< CardClass > m_Cards;

	private int m_vipLevel;

	public PlayerClass(int userId, string name, bool sex, int money, int exp, int siteNum, int remainCardNum, int vipLevel)
	{
		m_UserId		= userId;
		m_Name			= name;
		m_sex			= sex;
		m_money			= money;
		m_exp			= exp;
		m_siteNum		= siteNum;
		m_remainCardNum	= remainCardNum;
		m_Cards			= new List< CardClass >();
		m_vipLevel		= vipLevel;
	}
	public bool GetSex()					{		return m_sex;						}

	public 	int GetMoney()					{		return m_money;						}
	public 	void SetMoney(int money)		{		m_money = money;					}

	public 	int GetExp()					{		return m_exp;						}
	public 	void SetExp(int exp)			{		m_exp = exp;						}

	public 	int GetSiteNum()				{		return m_siteNum;					}
	public 	int GetVipLevel()				{		return m_vipLevel;					}
	
	public 	void SetRemainCardNum(int remainCardNum)	{		m_remainCardNum = remainCardNum;				}
	public 	int GetRemainCardNum()			{		return m_remainCardNum;				}

	public  PlayerClass Clone()
	{
		// Copies profile, seat, card count and all 19 probabilities; the clone starts with a new
		// empty card list, not the original's cards.
		PlayerClass ret = new PlayerClass(m_UserId, m_Name, m_sex, m_money, m_exp, m_siteNum, m_remainCardNum, m_vipLevel);
		for( int i = 0 ; i < 19 ; i++ )
		{
			ret.SetProbability(i, m_Probability[i]);
		}

		return ret;
	}

	public 	int GetUserId()					{		return m_UserId;					}
	public 	string GetName()				{		return m_Name;						}
	public 	float GetProbability(int index)			{		return m_Probability[index];		}
	public 	void  SetProbability(int index, float probability)			{		m_Probability[index] = probability;		}
	public  void  SetCards(List<CardClass> cards)			{			m_Cards = cards;				}
	public  List<CardClass>  GetCards()					{	       return m_Cards;						}
};


}
