using System.Collections.Generic;

public class ZZDP_CardPacks
{
	/// <summary>Adds a pack picked by the drop string's weights to the player's boosters.</summary>
	public ZZDP_CardPack ProcessBoosterDropWithString(string _drop)
	{
		ZZDP_Player player = ZZGlobalSingletonData<ZZDP_Game>.Instance.player;
		ZZDP_CardPack pack = new ZZDP_CardPack(ZZDataContainer_DNG.PickFromDropString(_drop));
		if (player.BoosterInventory == null)
			player.BoosterInventory = new List<ZZDP_CardPack>();
		ZZDP_CardPack owned = player.BoosterInventory.Find(item => item.Name == pack.Name);
		if (owned == null)
		{
			owned = pack;
			player.BoosterInventory.Add(pack);
		}
		owned.Count++;
		return owned;
	}
}
