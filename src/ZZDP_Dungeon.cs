using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

public class ZZDP_Dungeon
{
	public bool IsInDungeon;
	public int CurrentDistance;
	public int RestDistance;
	public int CurrentEventIndex;
	public List<DungeonEventType> EventQueue = new List<DungeonEventType>();
	public GameDefine.BoxType BoxType;

	/// <summary>Sets the box type and deals the player's box hand, one card of each kind.</summary>
	public void prepareBoxWithType(GameDefine.BoxType _type)
	{
		BoxType = _type;
		ZZGlobalSingletonData<ZZDP_Game>.Instance.player.HandBox = Enum.GetValues(typeof(ZZDP_Card.CardBoxType)).Cast<ZZDP_Card.CardBoxType>().ToList();
	}

	public int ProcessEventCrystal()
	{
		int crystal = Convert.ToInt32(ZZDataContainer_DNG.Instance.Boxdroptable["BoxCrystal"]);
		ZZGlobalSingletonData<ZZDP_Game>.Instance.player.Crystal += crystal;
		return crystal;
	}

	public ZZDP_Item ProcessItemDropNormal()
	{
		return ProcessItemDrop("NormalBoxItem");
	}

	public ZZDP_Item ProcessItemDropRare()
	{
		return ProcessItemDrop("RareBoxItem");
	}

	/// <summary>Rolls an item by the weights of that drop string and gives it to the player.</summary>
	ZZDP_Item ProcessItemDrop(string _dropTable)
	{
		string key = ZZDataContainer_DNG.PickFromDropString(ZZDataContainer_DNG.Instance.Boxdroptable[_dropTable] as string);
		ZZDP_Item item = JsonConvert.DeserializeObject<ZZDP_Item>(ZZDataContainer_DNG.Instance.Items[key].ToString());
		item.ResourceName = key;
		item.Count = 1;
		List<ZZDP_Item> items = ZZGlobalSingletonData<ZZDP_Game>.Instance.player.Items;
		ZZDP_Item owned = items.Find(other => other.ResourceName == key);
		if (owned != null)
			owned.Count += item.Count;
		else
			items.Add(item);
		return item;
	}

	/// <summary>The gold a box gives at the current distance.</summary>
	public int CalculateCurrentGold()
	{
		return (CurrentDistance + 1) * Convert.ToInt32(ZZDataContainer_DNG.Instance.Boxdroptable["GoldPerDistance"]);
	}
}
