using Newtonsoft.Json;

/// <summary>A booster pack, as its row of the card pack table gives it.</summary>
public class ZZDP_CardPack
{
	public string Name;
	public int IDNumber;
	public int Count;
	public ZZDP_Card CardBooster;

	public ZZDP_CardPack(string _key)
	{
		JsonConvert.PopulateObject(ZZDataContainer_DNG.Instance.Cardpacks[_key].ToString(), this);
	}
}
