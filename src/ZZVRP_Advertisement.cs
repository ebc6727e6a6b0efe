/*
 * Puts the camp advertisement panel into one of three states from the game and player data. It is
 * hidden when no ad source is ready, shown as a clickable offer when the player's bonus is
 * available, or shown as a countdown with touch turned off until the bonus refills. Two further
 * handlers show or hide the advertisement button and set its text from the parameters.
 */
using telriRaFramework.GUI;
using telriRaFramework.View;
using telriRaFramework.Util;
using telriRaFramework.Manager;

using System;
using System.Collections;
using UnityEngine.Advertisements;

public class ZZVRP_Advertisement : ZZViewReceiverPanel
{
	public void UpdateAdvertisement( Hashtable _parameter )
	{
		ZZDP_Player player = ZZGlobalSingletonData<ZZDP_Game>.Instance.player;

		// The panel is hidden only when both sources report not ready; if either one is ready,
		// control falls through to the bonus checks.
		if ( !ZZGlobalSingletonData<ZZDP_Game>.Instance.IsAdColonyAvailable && !Advertisement.IsReady() )
		{
			guiObjects["Panel - Advertisement"].SetActive(false);
			this.collider.enabled = false;
			guiObjects["Button - Advertisement"].collider.enabled = false;
		}
		else if ( player.IsAdvertisementBonusAvailable )
		{
			guiObjects["Panel - Advertisement"].SetActive(true);
			guiObjects["Label - AdvertisementText"].SetActive(true);
      		guiObjects["Label - AdvertisementTime"].SetActive(false);
			labels["Label - AdvertisementText"].Text = ZZLocalizationManager.Instance.Get("Advertisement_Camp_text");
			this.collider.enabled = true;
			guiObjects["Button - Advertisement"].collider.enabled = true;
		}
		else
		{
			guiObjects["Panel - Advertisement"].SetActive(true);
			guiObjects["Label - AdvertisementTime"].SetActive(true);
      		guiObjects["Label - AdvertisementText"].SetActive(false);
			TimeSpan t = player.GetRemainingAdvertisementRefillTime();
			// Shows whole minutes, then the leftover seconds, each padded to at least two digits,
			// so 125 seconds gives "02:05".
			labels["Label - AdvertisementTime"].Text = ((int)t.TotalMinutes).ToString("D2") + ":" + ((int)(t.TotalSeconds % 60)).ToString("D2");
			this.collider.enabled = false;
			guiObjects["Button - Advertisement"].collider.enabled = false;
		}
	}

	public void ShowAdvertisementButton( Hashtable _parameter )
	{
		guiObjects["Button - Advertisement"].SetActive(true);
		guiObjects["Button - Advertisement"].collider.enabled = true;

		string adText = (string)_parameter["advertisementText"];
		labels["Label - AdvertisementText"].Text = adText;
	}

	public void HideAdvertisementButton( Hashtable _parameter )
	{
		guiObjects["Button - Advertisement"].SetActive(false);
		guiObjects["Button - Advertisement"].collider.enabled = false;
	}
}
