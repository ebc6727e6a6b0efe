/*
 * Drives the example game by calling Program.Main with argument lists that name scenes or view
 * messages, then checks the captured console text, the scene objects, PlayerPrefs and the shared
 * game singleton. Game state, the loaded level and the scene graph carry over from one Play call
 * to the next. Most tests therefore begin with a "--debug" run to set up a battle or box, then
 * play further scenes or messages against that state. Tests that flip shared flags set them back
 * before they end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using telriRaFramework.GUI;
using telriRaFramework.Scene;
using telriRaFramework.Util;
using Xunit;

/// <summary>The jobs of the scenes and views, run as the example runs them. One class: the engine stand-in is static.</summary>
public class GameTests
{
	/// <summary>
	/// Read afresh on every access, so a test that sets Game.player to null sees the object the
	/// next scene run creates.
	/// </summary>
	static ZZDP_Game Game { get { return ZZGlobalSingletonData<ZZDP_Game>.Instance; } }

	/// <summary>Runs the example with these arguments and returns what it printed.</summary>
	static string Play(params string[] args)
	{
		// The console is swapped so everything Main prints lands in this writer; the finally
		// restores it even if Main throws, so later tests do not write into a stale buffer.
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try { Program.Main(args); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>
	/// Looks the child up under the named parent, so same-named children such as "TextMesh - Value"
	/// under different booster panels are kept apart.
	/// </summary>
	static T Child<T>(string parent, string name) where T : Component
	{
		return ZZExt_Transform.FindChildWithName(GameObject.Find(parent).transform, name).GetComponent<T>();
	}

	/// <summary>
	/// Searches every scene object through Host rather than GameObject.Find, and is used where the
	/// asserted object may be inactive; First throws if no object has that name.
	/// </summary>
	static GameObject Find(string name)
	{
		return Host.SceneObjects().First(obj => obj.name == name);
	}

	[Fact]
	public void BoxSceneStartsWithTheBoxAndFiveCardsToPick()
	{
		string output = Play("--debug", "BoxScene");

		Assert.Contains("LoadLevel BoxScene", output);
		Assert.Contains("play BGM_Box", output);
		Assert.Equal((int)GameMode.GM_Box, PlayerPrefs.GetInt("Mode"));
		Assert.Equal("MST_Box_Normal_Body", GameObject.Find("Sprite - BoxBody").GetComponent<ZZGUIModifierSprite>().SpriteName);
		Transform hand = GameObject.Find("Panel - BoxCardHand").transform;
		// Five cards are dealt, each at y 335 and each showing its back, so nothing is revealed
		// before a pick.
		Assert.Equal(5, hand.childCount);
		foreach (Transform card in hand)
		{
			Assert.Equal(335f, card.localPosition.y);
			Assert.True(ZZExt_Transform.FindChildWithName(card, "Sprite - Back").gameObject.activeSelf);
		}
		// Five distinct entries mean each card in the hand is a different box type.
		Assert.Equal(5, Game.player.HandBox.Distinct().Count());
		Assert.True(ZZScene.Instance.TouchEnabled);
	}

	[Fact]
	public void BoxPickGivesTheRewardOfTheShuffledCard()
	{
		// Every card type is tried, and each pass replays BoxScene with "--debug". The zero
		// expectations below show that this run resets crystals, gold and items left by the
		// previous pass.
		foreach (ZZDP_Card.CardBoxType type in Enum.GetValues(typeof(ZZDP_Card.CardBoxType)))
		{
			Play("--debug", "BoxScene");
			// IndexOf finds where this type landed in the shuffled hand, so "OnClickCardSelect:N"
			// picks exactly that card.
			string output = Play("OnClickCardSelect:" + Game.player.HandBox.IndexOf(type));

			Assert.Contains("LoadLevel DungeonScene", output);
			Assert.Equal(type == ZZDP_Card.CardBoxType.Miss, output.Contains("play SE_BX_BoxMiss"));
			Assert.Equal(type == ZZDP_Card.CardBoxType.Crystal ? 3 : 0, Game.player.Crystal);
			Assert.Equal(type == ZZDP_Card.CardBoxType.Gold ? 50 : 0, Game.player.Gold);
			// The 50 gold from a Gold card also unlocks the "Gold_50" achievement; no other card
			// does.
			Assert.Equal(type == ZZDP_Card.CardBoxType.Gold, Game.achievements.Achieved.Contains("Gold_50"));
			Assert.Equal(type == ZZDP_Card.CardBoxType.Item ? 1 : 0, Game.player.Items.Count(item => item.ResourceName.EndsWith("_S")));
			// The null check lets non-booster types pass with no inventory, while a Booster card
			// must leave exactly one pack, not "Wind", with count 1.
			Assert.Equal(type == ZZDP_Card.CardBoxType.Booster, Game.player.BoosterInventory != null && Game.player.BoosterInventory.Single().Name != "Wind" && Game.player.BoosterInventory[0].Count == 1);
		}
	}

	[Fact]
	public void RareBoxShowsLuxuryAndDropsFromTheRareTable()
	{
		// BattleScene runs first so the dungeon exists; BoxScene then runs without "--debug" so
		// the rare box prepared here is not reset.
		Play("--debug", "BattleScene");
		Game.dungeon.prepareBoxWithType(GameDefine.BoxType.BxT_Rare);
		Play("BoxScene");
		Assert.Equal("MST_Box_Luxury_Body", GameObject.Find("Sprite - BoxBody").GetComponent<ZZGUIModifierSprite>().SpriteName);

		Play("OnClickCardSelect:" + Game.player.HandBox.IndexOf(ZZDP_Card.CardBoxType.Item));
		// A rare box's item ends in "_L", where a normal box gave one ending in "_S".
		Assert.EndsWith("_L", Game.player.Items.Single().ResourceName);
	}

	[Fact]
	public void BoxEscapeGoesToCampAndTouchOffIgnoresClicks()
	{
		string output = Play("--debug", "BoxScene", "OnClickEscape");
		Assert.Contains("play SE_UI_ButtonCamp", output);
		Assert.Equal("CampScene", Application.loadedLevelName);

		Play("--debug", "BoxScene");
		// With touch off, Escape only prints "touch is off" and the level stays on BoxScene.
		Game.SetTouchEnable(false);
		Assert.Contains("touch is off", Play("OnClickEscape"));
		Assert.Equal("BoxScene", Application.loadedLevelName);
	}

	[Fact]
	public void BattleStartsTheDebugBattleWithBossOrNormalMusic()
	{
		// Clearing the player makes BattleScene build the debug battle: a two-card hand against a
		// Goblin, with no back button.
		Game.player = null;
		Play("BattleScene");
		Assert.Equal(2, Game.player.Hand.Count);
		Assert.Equal("Goblin", Game.battle.Enemy.Name);
		Assert.False(Game.HasBackButton);

		Game.battle.Type = GameDefine.MonsterType.MT_Boss;
		Assert.Contains("play BGM_BossBattle", Play("BattleScene"));

		// Clearing the player again rebuilds the battle, which drops the boss type set above, so
		// normal battle music plays.
		Game.player = null;
		Assert.Contains("play BGM_Battle", Play("BattleScene"));
	}

	[Fact]
	public void CardValueScalesByEnhanceSkillAndChargeInGoldOrWhite()
	{
		Play("--debug", "BattleScene");
		// Both cases fit a base value of 10: 10 × 1.5 × 1.2 = 18, plus charge 3, gives 21; 10 ×
		// 0.5 × 1 + 0 gives 5.
		Game.battle.AttackEnhance = 1.5f;
		Game.battle.SkillRate = 1.2f;
		Game.battle.ChargeValue = 3;
		Play("BoosterScene");
		ZZGUIModifierLabel value = Child<ZZGUIModifierLabel>("Panel - Booster_00", "TextMesh - Value");
		Assert.Equal("21", value.Text);
		// The raised value is drawn in a gold tint with green 219/255; the lowered one below is
		// plain white.
		Assert.Equal(219 / 255f, value.Color.g);
		Assert.Equal("Card_Battle_Attack", Child<ZZGUIModifierSprite>("Panel - Booster_00", "Sprite - BG").SpriteName);
		Assert.Equal("Card_Frame_Booster", Child<ZZGUIModifierSprite>("Panel - Booster_00", "Sprite - Frame").SpriteName);

		Game.battle.AttackEnhance = 0.5f;
		Game.battle.SkillRate = 1f;
		Game.battle.ChargeValue = 0;
		Play("BoosterScene");
		value = Child<ZZGUIModifierLabel>("Panel - Booster_00", "TextMesh - Value");
		Assert.Equal("5", value.Text);
		Assert.Equal(Color.white, value.Color);
	}

	[Fact]
	public void CardEffectsDisableMaskAndRemoveTheCard()
	{
		Play("--debug", "BattleScene", "BoosterScene");
		GameObject card = Child<ZZVRP_Card>("Panel - Booster_00", "CardPanel").gameObject;
		card.SendMessage("ShowFXDisabled");
		card.SendMessage("ShowMask");
		// ShowFXDisabled dims the card to alpha 0.1 and turns off its collider so it cannot be
		// clicked; ShowMask shows the mask sprite.
		Assert.Equal(0.1f, Child<ZZGUIModifierAlpha>("Panel - Booster_00", "AniAnchor - CardPanel").Alpha);
		Assert.False(card.GetComponent<BoxCollider>().enabled);
		Assert.True(Child<ZZGUIModifierSprite>("Panel - Booster_00", "Sprite - Mask").gameObject.activeSelf);

		card.SendMessage("ShowFXEnabled");
		card.SendMessage("DisappearCard");
		Assert.True(card.GetComponent<BoxCollider>().enabled);
		// DisappearCard does not remove the card at once; it is gone only after 0.1 seconds of
		// host time have run.
		Host.Run(0.1f);
		Assert.Null(ZZExt_Transform.FindChildWithName(GameObject.Find("Panel - Booster_00").transform, "CardPanel"));
	}

	/// <summary>
	/// Added next to each real slot view so it receives the same messages; the private methods are
	/// reached by name through message dispatch.
	/// </summary>
	class SlotRecorder : MonoBehaviour
	{
		public List<string> calls = new List<string>();
		void ShowEmptyPanel() { calls.Add("empty"); }
		void UpdateActiveSkill(Hashtable _param) { calls.Add(((ZZDP_Skill)_param["activeSkill"]).Name); }
		void SetIndex(int _index) { calls.Add("index " + _index); }
	}

	[Fact]
	public void ActiveSkillsShowEachSlotFilledOrEmpty()
	{
		Play("--debug", "BattleScene");
		Game.skills.ActiveSkills[1] = new ZZDP_Skill("Berserk");
		SlotRecorder[] slots = Enumerable.Range(0, 3).Select(i => GameObject.Find("Panel - ActiveSkill" + i).AddComponent<SlotRecorder>()).ToArray();

		ZZScene.Instance.BroadCastViewMessage("UpdateActiveSkills", new Hashtable { { "activeSkills", Game.skills.ActiveSkills } });

		Assert.Equal(new[] { "empty" }, slots[0].calls);
		// A filled slot first gets its skill, then its index; the slots left unset get only
		// ShowEmptyPanel.
		Assert.Equal(new[] { "Berserk", "index 1" }, slots[1].calls);
		Assert.Equal(new[] { "empty" }, slots[2].calls);
	}

	[Fact]
	public void BoosterListLeavesOutMAndHighPacksSortedWithCounts()
	{
		Play("--debug", "BattleScene", "BoosterScene");
		// The debug start shows three booster panels, all with count x0.
		Assert.Equal(new[] { "x0", "x0", "x0" }, GameObject.Find("ScrollableArea").transform.Cast<Transform>().Select(CountLabel));

		// Holding only B_03 still lists all three panels in name order, with its count of 2 on the
		// third panel, which shows the Charge card.
		Game.player.BoosterInventory = new List<ZZDP_CardPack> { new ZZDP_CardPack("B_03") { Count = 2 } };
		Play("BoosterScene");
		Transform list = GameObject.Find("ScrollableArea").transform;
		Assert.Equal(new[] { "Panel - Booster_00", "Panel - Booster_01", "Panel - Booster_02" }, list.Cast<Transform>().Select(t => t.gameObject.name));
		Assert.Equal(new[] { "x0", "x0", "x2" }, list.Cast<Transform>().Select(CountLabel));
		Assert.Equal("Card_Battle_Charge", Child<ZZGUIModifierSprite>("Panel - Booster_02", "Sprite - BG").SpriteName);
	}

	static string CountLabel(Transform booster)
	{
		return ZZExt_Transform.FindChildWithName(booster, "Label - Count").GetComponent<ZZGUIModifierLabel>().Text;
	}

	[Fact]
	public void BoosterTabsShowTheLoadedLevelAndBuyKeepsIt()
	{
		Play("--debug", "BattleScene");
		// Each of the three screens shows the Return back button and marks only its own tab as
		// Normal; the other two tabs are Disable.
		foreach (string level in new[] { "BoosterScene", "DeckScene", "UpgradeScene" })
		{
			Play(level);
			Assert.Equal("UI_Button_Return_EN", GameObject.Find("Sprite - BackButton").GetComponent<ZZGUIModifierSprite>().SpriteName);
			Assert.Equal(level == "DeckScene" ? "UI_Tab_Deck_Normal_EN" : "UI_Tab_Deck_Disable_EN", GameObject.Find("Sprite - DeckButton").GetComponent<ZZGUIModifierSprite>().SpriteName);
			Assert.Equal(level == "UpgradeScene" ? "UI_Tab_Upgrade_Normal_EN" : "UI_Tab_Upgrade_Disable_EN", GameObject.Find("Sprite - UpgradeButton").GetComponent<ZZGUIModifierSprite>().SpriteName);
			Assert.Equal(level == "BoosterScene" ? "UI_Tab_Booster_Normal_EN" : "UI_Tab_Booster_Disable_EN", GameObject.Find("Sprite - BoostersButton").GetComponent<ZZGUIModifierSprite>().SpriteName);
		}

		// Buying from BoosterScene records it as the previous scene before ShopBoosterScene loads,
		// so the shop can return there.
		Play("BoosterScene", "OnClickBuyBooster");
		Assert.Equal("BoosterScene", Game.PrevSceneName);
		Assert.Equal("ShopBoosterScene", Application.loadedLevelName);
	}

	[Fact]
	public void CampBackgroundBobsAndBlinksInAndOutOfTheDungeon()
	{
		Play("--debug", "BattleScene", "CampScene", "ShowCampBG");
		Assert.Equal(1f, GameObject.Find("Panel - Tys").GetComponent<ZZGUIModifierAlpha>().Alpha);
		// Outside the dungeon the character is fully shown and bobs between y 0 and 4.
		Assert.InRange(GameObject.Find("Panel - Tys").transform.localPosition.y, 0f, 4f);
		ZZGUISpriteAnimator eye = GameObject.Find("Sprite - Eye").GetComponent<ZZGUISpriteAnimator>();
		Assert.Equal("EyeBlink", eye.Clip);
		// Clearing the clip and running eight seconds shows that the blink is started again on a
		// timer, not only once.
		eye.Clip = null;
		Host.Run(8);
		Assert.Equal("EyeBlink", eye.Clip);

		// Inside the dungeon the camp background and stamina panel hide, the dungeon background
		// and top UI show, and the character moves to x 154, bobbing between y 422 and 426.
		Game.dungeon.IsInDungeon = true;
		Play("CampScene", "ShowCampBG");
		Assert.False(Find("Panel - CampBG").activeSelf);
		Assert.True(Find("Panel - DungeonBG").activeSelf);
		Assert.False(Find("Panel - Stamina").activeSelf);
		Assert.True(Find("Panel - TopUI").activeSelf);
		Transform tys = GameObject.Find("Panel - Tys").transform;
		Assert.Equal(154f, tys.localPosition.x);
		Assert.InRange(tys.localPosition.y, 422f, 426f);
		Assert.Equal(1f, tys.GetComponent<ZZGUIModifierAlpha>().Alpha);
		// Reset because the flag lives on the shared singleton and would leak into other tests.
		Game.dungeon.IsInDungeon = false;
	}

	[Fact]
	public void CampButtonsFadeInOverAFifthOfASecond()
	{
		Play("--debug", "BattleScene", "CampScene");
		ZZGUIModifierAlpha buttons = GameObject.Find("Panel - Buttons").GetComponent<ZZGUIModifierAlpha>();
		ZZScene.Instance.BroadCastViewMessage("ShowCampButtons", new Hashtable());
		// After 0.1 of a 0.2 second fade, alpha sits near 0.5; another 0.2 seconds leaves it fully
		// at 1.
		Host.Run(0.1f);
		Assert.InRange(buttons.Alpha, 0.4f, 0.6f);
		Host.Run(0.2f);
		Assert.Equal(1f, buttons.Alpha);
	}

	[Fact]
	public void AdvertisementHiddenOfferedOrCountingDown()
	{
		// With no ad available, the panel is hidden and its collider off.
		Play("--debug", "BattleScene", "CampScene", "UpdateAdvertisement");
		Assert.False(Find("Panel - Advertisement").activeSelf);
		Assert.False(GameObject.Find("Panel - Ads").GetComponent<BoxCollider>().enabled);

		Game.IsAdColonyAvailable = true;
		Play("UpdateAdvertisement");
		Assert.Equal("Watch a video for a bonus!", Child<ZZGUIModifierLabel>("Panel - Ads", "Label - AdvertisementText").Text);
		Assert.True(Find("Button - Advertisement").GetComponent<BoxCollider>().enabled);

		// 75 minutes 5 seconds is shown as "75:05", so minutes do not roll over into hours. The
		// extra half second keeps the remaining time at or above 75:05 while the call runs.
		Game.player.AdvertisementRefillTime = DateTime.Now + new TimeSpan(0, 75, 5) + TimeSpan.FromSeconds(0.5);
		Play("UpdateAdvertisement");
		Assert.Equal("75:05", Child<ZZGUIModifierLabel>("Panel - Ads", "Label - AdvertisementTime").Text);
		Assert.False(Find("Label - AdvertisementText").activeSelf);
		Assert.False(Find("Button - Advertisement").GetComponent<BoxCollider>().enabled);
		// Reset on the shared singleton, as with IsInDungeon above.
		Game.IsAdColonyAvailable = false;
	}
}
