/*
 * On start, replaces the booster screens' button sprites with localized ones. The tab for the
 * scene that is currently loaded gets a Normal sprite, and every other tab gets a Disable one.
 */
using UnityEngine;
using telriRaFramework.Scene;
using telriRaFramework.View;
using telriRaFramework.Manager;


public class ZZVRP_BoosterSceneBG : ZZViewReceiverPanel
{
	void Start()
	{
		sprites["Sprite - BackButton"].SpriteName = ZZLocalizationManager.Instance.Get("UI_Button_Return");

    	// The buy-booster button is optional, so its sprite is set only when the panel has one.
    	if ( sprites.ContainsKey("Sprite - BuyBoosterButton") )
      		sprites["Sprite - BuyBoosterButton"].SpriteName = ZZLocalizationManager.Instance.Get("UI_Button_BuyBooster");
    	
		// In "DeckScene", for example, the deck tab gets UI_Tab_Deck_Normal while the upgrade and
		// booster tabs get their Disable keys.
		string currentScreen = Application.loadedLevelName;
		if ( currentScreen == "DeckScene" )
			sprites["Sprite - DeckButton"].SpriteName = ZZLocalizationManager.Instance.Get("UI_Tab_Deck_Normal");
		else
			sprites["Sprite - DeckButton"].SpriteName = ZZLocalizationManager.Instance.Get("UI_Tab_Deck_Disable");

    	if ( currentScreen == "UpgradeScene" )
      		sprites["Sprite - UpgradeButton"].SpriteName = ZZLocalizationManager.Instance.Get("UI_Tab_Upgrade_Normal");
    	else
      		sprites["Sprite - UpgradeButton"].SpriteName = ZZLocalizationManager.Instance.Get("UI_Tab_Upgrade_Disable");
		
		if ( currentScreen == "BoosterScene" )
      		sprites["Sprite - BoostersButton"].SpriteName = ZZLocalizationManager.Instance.Get("UI_Tab_Booster_Normal");
    	else
      		sprites["Sprite - BoostersButton"].SpriteName = ZZLocalizationManager.Instance.Get("UI_Tab_Booster_Disable");
	}
}
