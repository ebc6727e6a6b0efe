/*
 * Holds the player's state and the job and partner records, with their starting values. Its
 * members only read or reorder that state, for example the hand as hashtables keyed by position,
 * and the box-hand shuffle.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class ZZDP_Player
{
	public ZZDP_Job CurrentJob = new ZZDP_Job();
	public int Level = 1;
	public ZZDP_Partner CurrentPartner = new ZZDP_Partner();
	public int MaxHP = 100;
	public int CurrentHP = 100;
	public int Gold;
	public int Crystal;

	public List<ZZDP_Card> Deck = new List<ZZDP_Card>();
	public List<ZZDP_Card> Hand = new List<ZZDP_Card>();
	public List<ZZDP_Card.CardBoxType> HandBox = new List<ZZDP_Card.CardBoxType>();
	/// <summary>
	/// Unlike the other lists, this one starts null. A first booster drop creates it, and the
	/// screen printout guards against null.
	/// </summary>
	public List<ZZDP_CardPack> BoosterInventory;
	public List<ZZDP_Item> Items = new List<ZZDP_Item>();
	public List<string> GameFlags = new List<string>();
	/// <summary>
	/// Defaults to DateTime.MinValue, so the bonus is available, and the remaining time is
	/// negative, until a refill time is set.
	/// </summary>
	public DateTime AdvertisementRefillTime;

	public int CurrentDeckSize
	{
		get { return Deck.Count; }
	}

	/// <summary>The box view places five cards.</summary>
	public int MaxHandBoxSize
	{
		get { return 5; }
	}

	public bool IsAdvertisementBonusAvailable
	{
		get { return DateTime.Now >= AdvertisementRefillTime; }
	}

	public TimeSpan GetRemainingAdvertisementRefillTime()
	{
		return AdvertisementRefillTime - DateTime.Now;
	}

	/// <summary>The hand's cards by their place in the hand.</summary>
	public Hashtable GetHandCardsHashtables()
	{
		Hashtable cards = new Hashtable();
		for (int i = 0; i < Hand.Count; i++)
			cards.Add(i, Hand[i].GetCardHashtable());
		return cards;
	}

	public void ShuffleBoxHand()
	{
		// Fisher–Yates shuffle: going from the end, each slot swaps with a random slot at or
		// before it. Range's maximum is exclusive, hence i + 1. Five cards take four swaps.
		for (int i = HandBox.Count - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			ZZDP_Card.CardBoxType card = HandBox[i];
			HandBox[i] = HandBox[j];
			HandBox[j] = card;
		}
	}

	public bool CheckForGameFlag(string _name)
	{
		return GameFlags.Contains(_name);
	}
}

public class ZZDP_Job
{
	public string ResourceName = "Job_Swordsman";
}

public class ZZDP_Partner
{
	public string ResourceName = "Partner_Tys";
	public int Level = 1;
	public string CurrentState = "Normal";
	public float AffectionPercent;
	public int LoveSkillCount;
	public string LoveSkill = "None";
	public int LimitBreakLevel;
}
