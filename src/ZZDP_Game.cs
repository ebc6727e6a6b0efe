/*
 * Holds the run's game state, shared through ZZGlobalSingletonData<ZZDP_Game>. The five part
 * objects stay null until Init creates them, and a later Init replaces them all. SaveGameData
 * stores only the mode, as an int, and the player, as JSON; SetTouchEnable acts on the most
 * recently awoken scene.
 */
using UnityEngine;
using Newtonsoft.Json;
using telriRaFramework.Scene;

public class ZZDP_Game
{
	public ZZDP_Player player;
	public ZZDP_Battle battle;
	public ZZDP_Skills skills;
	public ZZDP_Dungeon dungeon;
	public ZZDP_Achievements achievements;

	public GameMode Mode;
	public bool HasBackButton;
	public string PrevSceneName;
	public bool IsAdColonyAvailable;

	/// <summary>Starts a new game.</summary>
	public void Init()
	{
		player = new ZZDP_Player();
		battle = new ZZDP_Battle();
		skills = new ZZDP_Skills();
		dungeon = new ZZDP_Dungeon();
		achievements = new ZZDP_Achievements();
	}

	public void SaveGameData()
	{
		PlayerPrefs.SetInt("Mode", (int)Mode);
		PlayerPrefs.SetString("Player", JsonConvert.SerializeObject(player));
	}

	/// <summary>Turns the current level's touch input off or on.</summary>
	public void SetTouchEnable(bool _enable)
	{
		ZZScene.Instance.TouchEnabled = _enable;
	}
}
