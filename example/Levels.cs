/*
 * Builds every level and prefab from named GameObjects. Register hands Host one builder per level
 * name or prefab path, and Host runs that builder when the level loads or when the prefab is first
 * loaded from Resources. Every object goes through Obj, which names it, parents it and adds its
 * components. Sprite and Tabs build on Obj for the pieces that several levels share.
 */
using System;
using UnityEngine;
using telriRaFramework.GUI;
using telriRaFramework.Scene;

/// <summary>
/// The levels and prefabs as their scene and prefab files would build them: each object named as
/// the scripts look it up, with its components. Art is blank: sprites have names only.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Program treats a step as a level load only when it appears in this list. A level added to
	/// Register must also be listed here, or its name is broadcast as a view message instead.
	/// </summary>
	public static readonly string[] Names = { "BoxScene", "BattleScene", "BoosterScene", "DeckScene", "UpgradeScene", "CampScene" };

	/// <summary>
	/// Nothing is built here. Each lambda is stored under its level name or prefab path and runs
	/// later, so the debug flag captured now applies to every later load of BoxScene and
	/// BattleScene.
	/// </summary>
	public static void Register(bool debug)
	{
		Host.Level("BoxScene", () =>
		{
			DebugObject(debug);
			Obj(null, "Scene", typeof(ZZScene_Box));
			GameObject box = Obj(null, "Panel - Box", typeof(ZZVRP_Box));
			Sprite(box, "Sprite - BoxBody", 0);
			Sprite(box, "Sprite - BoxTopClosed", 0);
			Sprite(box, "Sprite - BoxTopOpened", 0);
			Obj(box, "FX_Monster_Vanish").SetActive(false);
			Obj(box, "FX_Box_Miss").SetActive(false);
			Obj(null, "Panel - BoxCardHand", typeof(ZZVRP_BoxCardHand));
		});
		Host.Level("BattleScene", () =>
		{
			DebugObject(debug);
			Obj(null, "Scene", typeof(ZZScene_Battle));
			GameObject bg = Obj(null, "Panel - BattleBG", typeof(ZZVRP_BattleBG));
			Obj(bg, "FX_BG_Boss").SetActive(false);
			Sprite(bg, "Sprite - BossBG", 1).SetActive(false);
			GameObject skills = Obj(null, "Panel - ActiveSkills", typeof(ZZVRP_ActiveSkills));
			// Gives Panel - ActiveSkill0, ActiveSkill1 and ActiveSkill2, one panel for each of the
			// three slots of ZZDP_Skills.
			for (int i = 0; i < 3; i++)
				Obj(skills, "Panel - ActiveSkill" + i);
		});
		Host.Level("BoosterScene", () =>
		{
			Obj(null, "Scene", typeof(ZZScene_Booster));
			Sprite(Tabs(), "Sprite - BuyBoosterButton", 1);
			GameObject list = Obj(null, "Panel - BoosterList", typeof(ZZVRP_BoosterList));
			Obj(list, "ScrollableArea", typeof(ZZGUIScrollList));
		});
		// Both names get the same builder: a bare ZZScene plus the tab bar.
		foreach (string name in new[] { "DeckScene", "UpgradeScene" })
			Host.Level(name, () =>
			{
				Obj(null, "Scene", typeof(ZZScene));
				Tabs();
			});
		Host.Level("CampScene", () =>
		{
			Obj(null, "Scene", typeof(ZZScene));
			GameObject camp = Obj(null, "Panel - Camp", typeof(ZZVRP_CampBG));
			foreach (string button in new[] { "Cards", "Characters", "Items", "Partners", "Shop", "Summon", "Dungeon", "Escape" })
				Sprite(camp, "Sprite - " + button + "Button", 1);
			Sprite(camp, "Sprite - Facebook", 1);
			Obj(camp, "Panel - CampBG");
			Obj(camp, "Panel - DungeonBG").SetActive(false);
			Obj(camp, "Panel - Stamina");
			Obj(camp, "Panel - TopUI").SetActive(false);
			GameObject tys = Obj(camp, "Panel - Tys", typeof(ZZGUIModifierAlpha));
			// Alpha 0 makes the Tys panel start fully transparent, as Panel - Buttons does below.
			tys.GetComponent<ZZGUIModifierAlpha>().Alpha = 0;
			Sprite(tys, "Sprite - Eye", 1).AddComponent<ZZGUISpriteAnimator>();
			// The inner call makes the Panel - CampMenu root with its view, and the outer call
			// puts Panel - Buttons under it.
			GameObject buttons = Obj(Obj(null, "Panel - CampMenu", typeof(ZZVRP_CampButtons)), "Panel - Buttons", typeof(ZZGUIModifierAlpha));
			buttons.GetComponent<ZZGUIModifierAlpha>().Alpha = 0;
			GameObject ad = Obj(Obj(null, "Panel - Ads", typeof(ZZVRP_Advertisement), typeof(BoxCollider)), "Panel - Advertisement");
			Obj(ad, "Button - Advertisement", typeof(BoxCollider));
			Obj(ad, "Label - AdvertisementText", typeof(ZZGUIModifierLabel));
			Obj(ad, "Label - AdvertisementTime", typeof(ZZGUIModifierLabel));
		});
		Host.Prefab("CardPanel", () =>
		{
			GameObject card = Obj(null, "CardPanel", typeof(ZZVRP_Card), typeof(BoxCollider));
			GameObject anchor = Sprite(card, "AniAnchor - CardPanel", 0);
			anchor.AddComponent<Animation>();
			// Points the card at its own anchor. When the prefab is instantiated, this field in
			// the copy is mapped to the copy's anchor, not to this one.
			card.GetComponent<ZZVRP_Card>().cardAnimation = anchor;
			Sprite(anchor, "Sprite - BG", 1);
			Sprite(anchor, "Sprite - Frame", 1);
			Obj(anchor, "TextMesh - Distance", typeof(ZZGUIModifierLabel));
			Obj(anchor, "TextMesh - Value", typeof(ZZGUIModifierLabel));
			foreach (string name in new[] { "Sprite - Back", "Sprite - Mask", "Sprite - Blink" })
				Sprite(anchor, name, 1).SetActive(false);
			Sprite(anchor, "Sprite - Flash", 1).AddComponent<Animation>();
			return card;
		});
		Host.Prefab("Panel - Booster", () =>
		{
			GameObject booster = Obj(null, "Panel - Booster", typeof(ZZVRP_Booster));
			Obj(booster, "Label - Count", typeof(ZZGUIModifierLabel));
			return booster;
		});
	}

	static void DebugObject(bool debug)
	{
		Obj(null, "Debug", typeof(Debug_Battle)).GetComponent<Debug_Battle>().isDebugModeOn = debug;
	}

	/// <summary>The tab bar of the booster, deck and upgrade levels.</summary>
	static GameObject Tabs()
	{
		GameObject bg = Obj(null, "Panel - BoosterSceneBG", typeof(ZZVRP_BoosterSceneBG));
		foreach (string name in new[] { "Back", "Deck", "Upgrade", "Boosters" })
			Sprite(bg, "Sprite - " + name + "Button", 1);
		return bg;
	}

	/// <summary>
	/// Components are added in argument order. Inside a level or prefab build, their Awake waits
	/// until the builder returns, so a view's Awake sees every child that was added after it.
	/// </summary>
	static GameObject Obj(GameObject parent, string name, params Type[] components)
	{
		GameObject obj = new GameObject(name);
		if (parent != null)
			obj.transform.parent = parent.transform;
		foreach (Type type in components)
			obj.AddComponent(type);
		return obj;
	}

	/// <summary>
	/// SpriteName stays null, so the printed screen shows only the object's alpha and never a
	/// sprite name.
	/// </summary>
	static GameObject Sprite(GameObject parent, string name, float alpha)
	{
		GameObject obj = Obj(parent, name, typeof(ZZGUIModifierSprite), typeof(ZZGUIModifierAlpha));
		obj.GetComponent<ZZGUIModifierAlpha>().Alpha = alpha;
		return obj;
	}
}
