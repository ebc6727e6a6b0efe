/*
 * Runs the treasure box event between dungeon steps. Start prepares and saves data, sends player
 * status, dungeon progress and the hand to the views, and turns touch off. It then starts a chain
 * of coroutines: the box appears, cards are drawn, cards are shuffled, and the box tutorial may
 * begin. The player's pick arrives in OnClickCardSelect, and the CardBoxType at that index of
 * HandBox decides what ProcessResults does. It grants crystal, an item, a booster or gold, or
 * shows a miss, and then loads DungeonScene. Every view effect is sequenced by WaitForSeconds
 * delays, not by callbacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZZScene_Box : telriRaFramework.Scene.ZZScene
{
	// Use this for initialization
	IEnumerator Start () 
	{
		// Sets Mode to GM_Box and saves before anything else. In debug mode it then rebuilds the
		// game and prepares a normal box, so the scene can run on its own.
		InitBattleData ();

		UpdatePlayerStatus ();

		CreateIndicator ();

		ZZGlobalSingletonData<ZZDP_Game>.Instance.HasBackButton = false;

		// The status and indicator messages above go out in the first frame; the hand, mask,
		// button and label messages below wait until that frame has ended.
		yield return new WaitForEndOfFrame ();

		Instance.BroadCastViewMessage ("ShowCurrentHand", ZZGlobalSingletonData<ZZDP_Game>.Instance.player.GetHandCardsHashtables ());

		Instance.BroadCastViewMessage ("ShowCardHandMasks", new Hashtable());


		Instance.BroadCastViewMessage ("HideCampButtons", new Hashtable ());

		Hashtable param = new Hashtable ();
		param.Add("handCount", ZZGlobalSingletonData<ZZDP_Game>.Instance.player.Hand.Count);
		param.Add("deckCount", ZZGlobalSingletonData<ZZDP_Game>.Instance.player.CurrentDeckSize);
		Instance.BroadCastViewMessage ("RefreshHandCountLabels", param);

		// Input stays off while the opening sequence plays; the card pick comes later through
		// OnClickCardSelect.
		ZZGlobalSingletonData<ZZDP_Game>.Instance.SetTouchEnable (false);

		StartCoroutine (ProcessStartSequence ());

		telriRaFramework.Manager.ZZSoundManager.Instance.PlayBGM ("BGM_Box");
	}

	/// <summary>
	/// Unlike the battle scene, this rebuilds data only in debug mode, not when player is null.
	/// </summary>
	void InitBattleData()
	{
		GameObject obj = GameObject.Find("Debug");
		Debug_Battle debug = obj.GetComponent<Debug_Battle> ();
		
		ZZDP_Game game = ZZGlobalSingletonData<ZZDP_Game>.Instance;
		game.Mode = GameMode.GM_Box;
		game.SaveGameData ();

		if (debug.isDebugModeOn) {
			game.Init ();
			
			game.battle.LoadDebugData ();

			game.dungeon.prepareBoxWithType(GameDefine.BoxType.BxT_Normal);
		}
	}

	void CreateIndicator()
	{
		ZZDP_Dungeon dungeon = ZZGlobalSingletonData<ZZDP_Game>.Instance.dungeon;
		Hashtable tbl = new Hashtable ();
		List<DungeonEventType> indicatorViewList = new List<DungeonEventType> ();
		tbl.Add ("indicatorViewList", indicatorViewList);
		// Distances and CurrentEventIndex are sent with a new list holding the EventQueue entries,
		// so the view never gets the dungeon's own queue.
		tbl.Add("dunDist", dungeon.CurrentDistance);
		tbl.Add("restDist", dungeon.RestDistance);
		tbl.Add("progDist", dungeon.CurrentEventIndex);
		foreach(DungeonEventType ev in dungeon.EventQueue)
		{
			indicatorViewList.Add(ev);
		}
		BroadCastViewMessage ("CreateDungeonIndicator", tbl);
	}

	private void UpdatePlayerStatus() {
		ZZDP_Player player = ZZGlobalSingletonData<ZZDP_Game>.Instance.player;
		Hashtable hashtable = new Hashtable ();
		hashtable.Add ("jobResourceName", player.CurrentJob.ResourceName);
		hashtable.Add ("playerLevel", player.Level);
		hashtable.Add ("partnerResourceName", player.CurrentPartner.ResourceName);
		hashtable.Add ("partnerLevel", player.CurrentPartner.Level);
		hashtable.Add ("partnerState", player.CurrentPartner.CurrentState);
		hashtable.Add ("partnerAffectionPercent", player.CurrentPartner.AffectionPercent);
		hashtable.Add ("partnerLoveSkillCount", player.CurrentPartner.LoveSkillCount);	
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

	private void TransitionToDungeonScene()
	{
		Application.LoadLevel ("DungeonScene");
	}

	// Get the Card Select Event, show Box Event
	public void OnClickCardSelect(int _index)
	{
		// Input Off
		ZZGlobalSingletonData<ZZDP_Game>.Instance.SetTouchEnable (false);

		// Remove FXs
		Hashtable param = new Hashtable ();
		Instance.BroadCastViewMessage ("HideFXMessage", param);

		// Show Flip Box Effect
		param = new Hashtable ();
		param.Add ("index", _index);
		param.Add ("Card_Type", ZZGlobalSingletonData<ZZDP_Game>.Instance.player.HandBox [_index]);
		
		Instance.BroadCastViewMessage ("ShowFXCardBoxUse", param);

		// Play Sound Effect
		telriRaFramework.Manager.ZZSoundManager.Instance.PlayEffect ("SE_BX_CardSelect");

		// The 1.35 s delay lets the flip effect play before the result appears.
		StartCoroutine(ProcessResults(ZZGlobalSingletonData<ZZDP_Game>.Instance.player.HandBox[_index], 1.35f));
	}

	// 1. Flash, Box Appear, [Card Reveal]
	public IEnumerator ProcessStartSequence()
	{
		Hashtable param = new Hashtable();
		param.Add ("type", ZZGlobalSingletonData<ZZDP_Game>.Instance.dungeon.BoxType);
		BroadCastViewMessage ("ShowFXBoxAppear", param);

		yield return new WaitForSeconds(0.09f);

		// Flash
		ShowFlash ();
		
		// Fx title closed
		param = new Hashtable ();
		param.Add ("name","BoxFound");
		param.Add ("delay",0f);
		param.Add ("titleTime",0.06f*10);
		param.Add ("moveTime",0.09f);
		Instance.BroadCastViewMessage ("ShowFXTitle", param);
		
		// Shine Glitter
		param = new Hashtable ();
		Instance.BroadCastViewMessage ("ShowFXGlitter", param);
		
		yield return new WaitForSeconds(0.06f*10);
		
		// Card Draw
		StartCoroutine (ProcessDraw ());
	}

	// Cards are Drawn, [CardHand Shuffle]
	public IEnumerator ProcessDraw()
	{
		// Waits 0.06 s, shows the draw effect, then after 1.2 s hands over to ProcessShuffle.
		yield return new WaitForSeconds(0.06f*1);
		
		// Card Draw
		Hashtable param = new Hashtable();
		param.Add("cardHand", ZZGlobalSingletonData<ZZDP_Game>.Instance.player.HandBox);
		Instance.BroadCastViewMessage("ShowFXBoxCardHandDraw", param);
		
		yield return new WaitForSeconds (1.20f);
		StartCoroutine (ProcessShuffle());

	}

	// Cards get shuffled, [User Select Card]
	public IEnumerator ProcessShuffle()
	{
		// HandBox is shuffled in data before the view is told, so the shuffled order is the one
		// OnClickCardSelect later indexes.
		ZZGlobalSingletonData<ZZDP_Game>.Instance.player.ShuffleBoxHand ();
		
		Hashtable param = new Hashtable();
		param.Add ("cardHand", ZZGlobalSingletonData<ZZDP_Game>.Instance.player.HandBox);
		Instance.BroadCastViewMessage ("ShowFXBoxCardHandShuffle", param);
		
		yield return new WaitForSeconds (1.4f);
		
		ZZDP_Player player = ZZGlobalSingletonData<ZZDP_Game>.Instance.player;
		
		// After the 1.4 s shuffle effect, a player whose TutorialBox flag is set gets the
		// TutorialBox_1 script.
		if(player.CheckForGameFlag("TutorialBox")) {
			param = new Hashtable ();
			param.Add ("script", "TutorialBox_1");
			Instance.BroadCastViewMessage ("ProcessNewScript", param);
		}
	}

	private void ShowFlash()
	{
		Hashtable param = new Hashtable ();
		param.Add ("color", Color.white);
		// 0.06f × 1.5 is computed as a double, giving 0.09, then cast back to float.
		param.Add ("duration", (float)(0.06f*1.5));
		param.Add ("isDeactive", true);
		
		BroadCastViewMessage ("ShowFadeOut", param);
	}

	/// <summary>
	/// Waits _delay, then plays the outcome for _type. Miss shows the Failed title, the miss effect
	/// and the box disappearing, then loads DungeonScene itself. The four reward cases grant the
	/// reward and start ProcessOpen alongside, then show the reward popup after 1.8 s.
	/// </summary>
	private IEnumerator ProcessResults(ZZDP_Card.CardBoxType _type, float _delay)
	{
		Hashtable param = new Hashtable ();

		ZZDP_Dungeon dungeon = ZZGlobalSingletonData<ZZDP_Game>.Instance.dungeon;

		yield return new WaitForSeconds (_delay);

		switch (_type) {
		case ZZDP_Card.CardBoxType.Miss:
			param = new Hashtable ();
			param.Add ("name", "Failed");
			param.Add ("delay", 0f);
			param.Add ("titleTime", 0.69f);
			param.Add ("moveTime", 0.15f);
			Instance.BroadCastViewMessage ("ShowFXBoxTitle", param);
			
			telriRaFramework.Manager.ZZSoundManager.Instance.PlayEffect("SE_BX_BoxMiss");

			yield return new WaitForSeconds(0.21f);
			
			Instance.BroadCastViewMessage ("ShowFXBoxMiss", new Hashtable());
			
			yield return new WaitForSeconds(0.06f*10);
			
			// Disappear
			param = new Hashtable ();
			Instance.BroadCastViewMessage ("ShowFXBoxDisappear", param);
			
			yield return new WaitForSeconds(1.68f);
			
			// To Dungeon Scene
			TransitionToDungeonScene ();
			yield return null;
			break;

		case ZZDP_Card.CardBoxType.Crystal:
			// ProcessEventCrystal returns the crystal amount that the popup then shows.
			int crystal = dungeon.ProcessEventCrystal();
			StartCoroutine(ProcessOpen());

			yield return new WaitForSeconds(1.8f);

			param = new Hashtable();
			param.Add("titleName", "Cashtem_Event");
			param.Add("type", "Lucky");
			param.Add("amount", crystal);
			
			Instance.BroadCastViewMessage ("ShowFXEventIconWithName", param);

			telriRaFramework.Manager.ZZSoundManager.Instance.PlayEffect("SE_UI_PopUpLoot");

			break;

		case ZZDP_Card.CardBoxType.Item:
			ZZDP_Item item = null;
			// BxT_Normal boxes use the normal item drop; any other BoxType uses the rare one.
			if(dungeon.BoxType == GameDefine.BoxType.BxT_Normal) {
				item = dungeon.ProcessItemDropNormal();
			}
			else {
				item = dungeon.ProcessItemDropRare();
			}

			StartCoroutine(ProcessOpen());

			yield return new WaitForSeconds(1.8f);

			param = new Hashtable();
			param.Add("category", item.Category);
			param.Add("resource", item.ResourceName);
			param.Add("grade", item.Grade);
			param.Add("count", item.Count);
			param.Add("titleName", "Get");
			
			Instance.BroadCastViewMessage ("ShowFXDropItem", param);

			telriRaFramework.Manager.ZZSoundManager.Instance.PlayEffect("SE_UI_PopUpLoot");

			break;

		case ZZDP_Card.CardBoxType.Booster:
			string dropTableString = null;

			if(dungeon.BoxType == GameDefine.BoxType.BxT_Normal) {
				dropTableString = "NormalBoxBooster";
			}
			else {
				dropTableString = "RareBoxBooster";
			}

			// The drop table string comes from Boxdroptable, keyed by box kind, and is passed to
			// ProcessBoosterDropWithString, which yields the pack shown.
			string dropTable = ZZDataContainer_DNG.Instance.Boxdroptable[dropTableString] as string;

			ZZDP_CardPack pack = new ZZDP_CardPacks().ProcessBoosterDropWithString(dropTable);

			StartCoroutine(ProcessOpen());

			yield return new WaitForSeconds(1.8f);

			param = new Hashtable();
			param.Add("booster", pack);
			param.Add("titleName", "Lucky");
			Instance.BroadCastViewMessage ("ShowFXDropBooster", param);

			telriRaFramework.Manager.ZZSoundManager.Instance.PlayEffect("SE_UI_PopUpLoot");

			break;

		case ZZDP_Card.CardBoxType.Gold:
			int gold = dungeon.CalculateCurrentGold();
			// Gold is added to the player at once, before the popup, and the same amount is later
			// added to the goldObtained achievement value.
			ZZGlobalSingletonData<ZZDP_Game>.Instance.player.Gold += gold;
			
			StartCoroutine(ProcessOpen());
			
			yield return new WaitForSeconds(1.8f);
			
			param = new Hashtable();
			param.Add("titleName", "Gold_Event");
			param.Add("type", "Lucky");
			param.Add("amount", gold);
			
			Instance.BroadCastViewMessage ("ShowFXEventIconWithName", param);

			telriRaFramework.Manager.ZZSoundManager.Instance.PlayEffect("SE_UI_PopUpLoot");

			ZZGlobalSingletonData<ZZDP_Game>.Instance.achievements.IncrementCustomValue("goldObtained", gold);
			ZZGlobalSingletonData<ZZDP_Game>.Instance.achievements.CheckAchievements();
			
			break;
		}

		// Shared ending for reward cases: 0.06 × 27 = 1.62 s to show the popup, then the box
		// disappears, and after another 1.68 s DungeonScene loads.
		yield return new WaitForSeconds(0.06f*27);

		// Disappear
		param = new Hashtable ();
		Instance.BroadCastViewMessage ("ShowFXBoxDisappear", param);

		yield return new WaitForSeconds(1.68f);

		// To Dungeon Scene
		TransitionToDungeonScene ();
	}

	/// <summary>
	/// Runs alongside ProcessResults: the Success title and open sound play, then the open effect
	/// follows after 0.21 s, well inside the 1.8 s the caller waits before its popup.
	/// </summary>
	private IEnumerator ProcessOpen()
	{
		Hashtable param = new Hashtable ();
		param.Add ("name", "Success");
		param.Add ("delay", 0f);
		param.Add ("titleTime", 0.69f);
		param.Add ("moveTime", 0.15f);
		Instance.BroadCastViewMessage ("ShowFXBoxTitle", param);

		telriRaFramework.Manager.ZZSoundManager.Instance.PlayEffect("SE_BX_BoxOpen");

		yield return new WaitForSeconds(0.21f);

		param = new Hashtable();
		Instance.BroadCastViewMessage ("ShowFXBoxOpen", param);
	}

	#region OnClick
	
	public void OnClickEscape(GameObject _obj)
	{
		telriRaFramework.Manager.ZZSoundManager.Instance.PlayEffect ("SE_UI_ButtonCamp");

		Application.LoadLevel ("CampScene");
	}
	
	public void OnClickTutorialOK(GameObject _obj)
	{
		telriRaFramework.Manager.ZZSoundManager.Instance.PlayEffect ("SE_UI_ButtonCamp");

		// Moves the view to the next step of its script, such as the TutorialBox_1 script started
		// after the shuffle.
		Instance.BroadCastViewMessage ("ProcessNextScript", new Hashtable ());
	}
	
	#endregion
}
