using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace telriRaFramework.Manager
{
	/// <summary>The game's texts and localized sprite names, by key, from Resources/Localization.</summary>
	public class ZZLocalizationManager
	{
		static ZZLocalizationManager instance;

		Dictionary<string, string> table;

		public static ZZLocalizationManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new ZZLocalizationManager();
					instance.table = JsonConvert.DeserializeObject<Dictionary<string, string>>(Resources.Load<TextAsset>("Localization").text);
				}
				return instance;
			}
		}

		public string Get(string _key)
		{
			return table[_key];
		}
	}
}
