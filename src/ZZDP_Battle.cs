/*
 * Holds the current battle: monster type, enemy, and multipliers that start at 1. LoadDebugData
 * copies the Battle object of Resources/DebugBattle onto this instance and its Player object onto
 * the game's player, so Init must have created that player first.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ZZDP_Battle
{
	public GameDefine.MonsterType Type;
	public ZZDP_Enemy Enemy;
	public float AttackEnhance = 1f;
	public float ChargeEnhance = 1f;
	public float CounterEnhance = 1f;
	public float HealEnhance = 1f;
	public float SkillRate = 1f;
	public int ChargeValue;

	/// <summary>The debug battle of Resources/DebugBattle: its enemy, and the player's deck and hand.</summary>
	public void LoadDebugData()
	{
		JObject data = JObject.Parse(Resources.Load<TextAsset>("DebugBattle").text);
		JsonConvert.PopulateObject(data["Battle"].ToString(), this);
		JsonConvert.PopulateObject(data["Player"].ToString(), ZZGlobalSingletonData<ZZDP_Game>.Instance.player);
	}
}

public class ZZDP_Enemy
{
	public string Name;
	public int MaxHP;
	public int CurrentHP;
}
