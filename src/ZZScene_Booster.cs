/*
 * Builds the booster list screen. It turns the pack definitions in ZZDataContainer_DNG.Cardpacks
 * into ZZDP_CardPack objects, copies owned counts from the player's BoosterInventory, sorts the
 * packs by IDNumber and broadcasts one Hashtable per pack. The other handlers play a sound and
 * load another scene; buying first records the current scene name.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZZScene_Booster : telriRaFramework.Scene.ZZScene
{
	void Start ()
	{
		ZZDP_Player player = ZZGlobalSingletonData<ZZDP_Game>.Instance.player;
		ZZGlobalSingletonData<ZZDP_Game>.Instance.HasBackButton = true;

		Dictionary<string,object> dicoBoosters =  ZZDataContainer_DNG.Instance.Cardpacks;
		ZZDP_CardPack booster = null;
		
		List<ZZDP_CardPack> boosterList = new List<ZZDP_CardPack>();

		// Each key is split on '_'. Keys whose first part is "M" are skipped, and so is any pack
		// whose IDNumber is above 12; a pack with IDNumber 13 never reaches the list.
		foreach (string key in dicoBoosters.Keys) {
			string[] splitedKey = key.Split(new char[] { '_' });
			if(splitedKey[0] == "M") {
			}
			else {
				booster = new ZZDP_CardPack(key);
				// Starting at zero keeps unowned packs on screen with a count of 0.
				booster.Count = 0;
				
				if(booster.IDNumber > 12) {
					continue;
				}
				
				boosterList.Add(booster);
			}
		}

		foreach (ZZDP_CardPack booster2 in boosterList) {
			// With no inventory the loop stops at once, so every count stays 0.
			if(player.BoosterInventory == null) {
				break;

			}
			// Matches by Name; Find returns the first inventory entry with that name, or null when
			// the player owns none.
			booster = player.BoosterInventory.Find (item => item.Name == booster2.Name);
			if(booster != null) {
				booster2.Count = booster.Count;
			}
		}

		// Sorting runs after the counts are merged, so the display order follows IDNumber rather
		// than dictionary key order.
		boosterList.Sort((left, right) => left.IDNumber.CompareTo(right.IDNumber));

		Hashtable hashtable = new Hashtable();
		List<Hashtable> boosterViewList = new List<Hashtable>();
		// The list goes into the table empty; the table holds a reference to it, so the entries
		// added below are part of the broadcast.
		hashtable.Add ("boosterViewList", boosterViewList);

		foreach (ZZDP_CardPack booster2 in boosterList) {
			Hashtable tbl = new Hashtable();
			tbl.Add("count",booster2.Count);
			tbl.Add("card",booster2.CardBooster.GetCardHashtable());
			boosterViewList.Add(tbl);
		}
		
		BroadCastViewMessage ("CreateBoosterList", hashtable);
	}

	public void OnClickUpgradeScene(GameObject _obj)
	{
		telriRaFramework.Manager.ZZSoundManager.Instance.PlayEffect ("SE_UI_ItemSelect");

		Application.LoadLevel ("UpgradeScene");
	}

	public void OnClickDeckScene(GameObject _obj)
	{
		telriRaFramework.Manager.ZZSoundManager.Instance.PlayEffect ("SE_UI_ItemSelect");

		Application.LoadLevel ("DeckScene");
	}

	public void OnClickBoostersScene(GameObject _obj)
	{
		telriRaFramework.Manager.ZZSoundManager.Instance.PlayEffect ("SE_UI_ItemSelect");

		Application.LoadLevel ("BoosterScene");
	}

	public void OnClickBack(GameObject _obj)
	{
		telriRaFramework.Manager.ZZSoundManager.Instance.PlayEffect ("SE_UI_Back");

		Application.LoadLevel ("CampScene");
	}

	public void OnClickPopUpOK(GameObject _obj)
	{
	}

	public void OnClickBuyBooster(GameObject _obj)
	{
		telriRaFramework.Manager.ZZSoundManager.Instance.PlayEffect ("SE_UI_ItemSelect");

		// Set before LoadLevel, while loadedLevelName still names this scene.
		ZZGlobalSingletonData<ZZDP_Game>.Instance.PrevSceneName = Application.loadedLevelName;
		Application.LoadLevel ("ShopBoosterScene");
	}
}
