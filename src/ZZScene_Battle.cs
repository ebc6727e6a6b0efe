/*
 * Sets up the battle scene by loading game data, sending the hand, enemy status and player status
 * to the views, and choosing background music. InitBattleData must run first, because every later
 * step reads player and battle from the ZZDP_Game singleton. Data reaches the views only as
 * Hashtables passed through BroadCastViewMessage. The button handlers play a sound, then either
 * load the camp scene or advance the view's tutorial script.
 */
using UnityEngine;
using System.Collections;
using System;

public class ZZScene_Battle : telriRaFramework.Scene.ZZScene
{
	void Start () 
	{
		// Must come before the broadcasts, since they dereference game.player and game.battle,
		// which InitBattleData may first have to create through Init and LoadDebugData.
		InitBattleData ();

		Instance.BroadCastViewMessage ("ShowCurrentHand", ZZGlobalSingletonData<ZZDP_Game>.Instance.player.GetHandCardsHashtables ());

		ZZGlobalSingletonData<ZZDP_Game>.Instance.HasBackButton = false;

		Refresh ();

		// Boss monsters get their own track; every other MonsterType plays the normal battle BGM.
		if (ZZGlobalSingletonData<ZZDP_Game>.Instance.battle.Type == GameDefine.MonsterType.MT_Boss) {
			telriRaFramework.Manager.ZZSoundManager.Instance.PlayBGM ("BGM_BossBattle");
		}
		else {
			telriRaFramework.Manager.ZZSoundManager.Instance.PlayBGM ("BGM_Battle");
		}
	}

	void Update ()
	{
	}

	/// <summary>
	/// Sends two messages: enemy gauge data, then the full player panel. A fresh Hashtable is built
	/// for the player because 'maxHp' and 'currentHp' are reused, and Hashtable.Add throws on a
	/// duplicate key.
	/// </summary>
	void Refresh()
	{
		ZZDP_Player player = ZZGlobalSingletonData<ZZDP_Game>.Instance.player;

		Hashtable hashtable = new Hashtable ();
		hashtable.Add ("maxHp", ZZGlobalSingletonData<ZZDP_Game>.Instance.battle.Enemy.MaxHP);
		hashtable.Add ("currentHp", ZZGlobalSingletonData<ZZDP_Game>.Instance.battle.Enemy.CurrentHP);
		hashtable.Add ("name", ZZGlobalSingletonData<ZZDP_Game>.Instance.battle.Enemy.Name);
		Instance.BroadCastViewMessage ("RefreshEnemyHPGauge", hashtable);

		hashtable = new Hashtable ();
		hashtable.Add ("jobResourceName", player.CurrentJob.ResourceName);
		hashtable.Add ("playerLevel", player.Level);
		hashtable.Add ("partnerResourceName", player.CurrentPartner.ResourceName);
		hashtable.Add ("partnerLevel", player.CurrentPartner.Level);
		hashtable.Add ("partnerState", player.CurrentPartner.CurrentState);
		hashtable.Add ("partnerAffectionPercent", player.CurrentPartner.AffectionPercent);
		hashtable.Add ("partnerLoveSkillCount", player.CurrentPartner.LoveSkillCount);	
		// 'isLoveCountersEnabled' is present only when the partner's LoveSkill is not "None", so
		// the view may receive the table without that key.
		if(!string.Equals(player.CurrentPartner.LoveSkill, "None")) {
			hashtable.Add ("isLoveCountersEnabled", ZZGlobalSingletonData<ZZDP_Game>.Instance.skills.IsSkillAvailable(new ZZDP_Skill(player.CurrentPartner.LoveSkill)));
		}
		hashtable.Add ("partnerLimitBreak", player.CurrentPartner.LimitBreakLevel);
		hashtable.Add ("maxHp", player.MaxHP);
		hashtable.Add ("currentHp", player.CurrentHP);	
		hashtable.Add ("activeSkills", ZZGlobalSingletonData<ZZDP_Game>.Instance.skills.ActiveSkills);
		hashtable.Add ("gold", player.Gold);
		hashtable.Add ("cash", player.Crystal);
		Instance.BroadCastViewMessage ("CreatePlayerStatus", hashtable);
	}

	private void InitBattleData()
	{
		// The scene needs a GameObject named Debug that carries Debug_Battle, since both lookups
		// are used directly.
		GameObject obj = GameObject.Find("Debug");
		Debug_Battle debug = obj.GetComponent<Debug_Battle> ();

		ZZDP_Game game = ZZGlobalSingletonData<ZZDP_Game>.Instance;
		game.Mode = GameMode.GM_Battle;

		// Rebuilds game data whenever debug mode is on, even over an existing player, and also
		// when no player exists yet; LoadDebugData then fills the battle.
		if (debug.isDebugModeOn || game.player == null) {
			game.Init ();
		
			game.battle.LoadDebugData ();
		}
	}

	public void OnClickEscape(GameObject _obj)
	{
		telriRaFramework.Manager.ZZSoundManager.Instance.PlayEffect ("SE_UI_ButtonCamp");

		Application.LoadLevel ("CampScene");
	}

	public void OnClickTutorialOK(GameObject _obj)
	{
		telriRaFramework.Manager.ZZSoundManager.Instance.PlayEffect ("SE_UI_ButtonCamp");

		// The empty table carries no parameters; the view only moves its running script one step
		// on.
		Instance.BroadCastViewMessage ("ProcessNextScript", new Hashtable ());
	}

	public void OnClickPlayerPortrait(GameObject _obj)
	{
	}
	
}
