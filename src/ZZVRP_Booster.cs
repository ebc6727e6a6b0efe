/*
 * Builds one booster entry: a card panel prefab placed under this panel and shown with the given
 * card data, plus a count label prefixed with "x".
 */
using telriRaFramework.GUI;
using UnityEngine;
using telriRaFramework.View;
using telriRaFramework.Scene;
using telriRaFramework.Util;

using System.Collections;


public class ZZVRP_Booster : ZZViewReceiverPanel
{
	public void UpdateBooster( Hashtable _parameter )
	{
		// Create New Card
		GameObject obj = Resources.Load<GameObject>( "CardPanel" );
		GameObject newCard = Instantiate( obj ) as GameObject;
		newCard.transform.parent = transform;
		newCard.transform.localPosition = Vector3.zero;
		newCard.GetComponent<BoxCollider>().center = new Vector3( 23.5f, -35, 0 );
		Transform card = ZZExt_Transform.FindChildWithName( newCard.transform, "AniAnchor - CardPanel" );
		card.localPosition = new Vector3( 4, -3, -1 );
		card.GetComponent<ZZGUIModifierAlpha>().Alpha = 1.0f;

		Hashtable cardParam = _parameter["card"] as Hashtable;
		// With RequireReceiver, Unity logs an error if no component on the new card handles
		// ShowCard.
		newCard.SendMessage( "ShowCard", cardParam, SendMessageOptions.RequireReceiver );

		int count = (int)_parameter["count"];
		// A count of 3 shows as "x3".
		labels["Label - Count"].Text = "x" + count;
	}
}
