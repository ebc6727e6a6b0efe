/*
 * Describes a card by battle type, pack type, distance and value. GetCardHashtable copies these
 * under Card_Type, Pack_Type, Distance and Value, storing the enums as ints, so Counter is stored
 * as 2.
 */
using System.Collections;

public class ZZDP_Card
{
	public enum CardBoxType { Miss, Crystal, Item, Booster, Gold }

	public enum CardBattleType { Attack, Charge, Counter, Heal }

	public enum CardPackType { Basic, Booster }

	public CardBattleType CardType;
	public CardPackType PackType;
	public int Distance;
	public int Value;

	public Hashtable GetCardHashtable()
	{
		Hashtable card = new Hashtable();
		card.Add("Card_Type", (int)CardType);
		card.Add("Pack_Type", (int)PackType);
		card.Add("Distance", Distance);
		card.Add("Value", Value);
		return card;
	}
}
