using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

/// <summary>The game's data tables, read from the data files in Resources.</summary>
public class ZZDataContainer_DNG
{
	public static ZZDataContainer_DNG Instance
	{
		get { return ZZGlobalSingletonData<ZZDataContainer_DNG>.Instance; }
	}

	public Dictionary<string, object> Cardpacks = Load("Cardpacks");
	public Dictionary<string, object> Boxdroptable = Load("Boxdroptable");
	public Dictionary<string, object> Items = Load("Items");
	public Dictionary<string, object> Achievements = Load("Achievements");

	static Dictionary<string, object> Load(string _name)
	{
		return JsonConvert.DeserializeObject<Dictionary<string, object>>(Resources.Load<TextAsset>(_name).text);
	}

	/// <summary>Picks a key of a drop string such as "B_01:60,B_02:40" by its weight.</summary>
	public static string PickFromDropString(string _drop)
	{
		string[][] entries = _drop.Split(',').Select(entry => entry.Split(':')).ToArray();
		int roll = Random.Range(0, entries.Sum(entry => int.Parse(entry[1])));
		foreach (string[] entry in entries)
		{
			roll -= int.Parse(entry[1]);
			if (roll < 0)
				return entry[0];
		}
		return null;
	}
}
