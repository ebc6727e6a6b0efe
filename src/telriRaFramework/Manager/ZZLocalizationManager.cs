using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace telriRaFramework.Manager
{
	/// <summary>The game's texts and localized sprite names, by key, from Resources/Localization.</summary>
	public class ZZLocalizationManager
	{
		Dictionary<string, string> table = JsonConvert.DeserializeObject<Dictionary<string, string>>(Resources.Load<TextAsset>("Localization").text);

		public static ZZLocalizationManager Instance
		{
			get { return ZZGlobalSingletonData<ZZLocalizationManager>.Instance; }
		}

		public string Get(string _key)
		{
			return table[_key];
		}
	}
}
