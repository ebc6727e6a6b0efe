/*
 * Keeps named counters and the keys of achievements reached. A missing counter counts from 0 when
 * incremented. CheckAchievements compares each achievement row's Counter value with its Goal and
 * adds the key to Achieved once.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class ZZDP_Achievements
{
	public Dictionary<string, int> CustomValues = new Dictionary<string, int>();
	public List<string> Achieved = new List<string>();

	public void IncrementCustomValue(string _name, int _amount)
	{
		int value;
		CustomValues.TryGetValue(_name, out value);
		CustomValues[_name] = value + _amount;
	}

	/// <summary>Marks achieved each achievement whose counter has reached its goal.</summary>
	public void CheckAchievements()
	{
		foreach (KeyValuePair<string, object> row in ZZDataContainer_DNG.Instance.Achievements)
		{
			JObject achievement = (JObject)row.Value;
			int value;
			CustomValues.TryGetValue((string)achievement["Counter"], out value);
			if (value >= (int)achievement["Goal"] && !Achieved.Contains(row.Key))
				Achieved.Add(row.Key);
		}
	}
}
