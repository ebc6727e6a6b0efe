/*
 * Creates one booster panel for each parameter table in "boosterViewList", adds it to the scroll
 * list, and then sends it its data through UpdateBooster.
 */
using telriRaFramework.GUI;
using UnityEngine;
using telriRaFramework.View;
using telriRaFramework.Scene;
using telriRaFramework.Util;

using System.Collections;
using System.Collections.Generic;


public class ZZVRP_BoosterList : ZZViewReceiverPanel
{
	public void CreateBoosterList( Hashtable _parameter )
	{
		List<Hashtable> boosterParameterList = _parameter["boosterViewList"] as List<Hashtable>;
		GameObject boosterPrefab = Resources.Load<GameObject>( "Panel - Booster" );

		for ( int i = 0; i < boosterParameterList.Count; ++i )
		{
			Hashtable boosterParameter = boosterParameterList[i];
			GameObject newBooster = (GameObject)Instantiate( boosterPrefab );
			// The suffix keeps the names distinct and ordered: item 3 becomes "Panel -
			// Booster(Clone)_03".
			newBooster.name = newBooster.name + "_" + i.ToString("00");
			scrollLists["ScrollableArea"].AddItem( newBooster );
			newBooster.SendMessage( "UpdateBooster", boosterParameter );
		}
	}
}
