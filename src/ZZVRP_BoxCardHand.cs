/*
 * Runs the box card hand. Cards are dealt into five slots and flipped. They are then gathered and
 * spread again as a shuffle, and blink until one is chosen. After the choice, the other cards are
 * squashed away, and the chosen card turns to its front and is hidden. Every step is a coroutine
 * timed by fixed waits and HOTween moves, working on the cardHandObj list. That list holds card
 * objects by slot index and is filled by the draw, so the draw must run before shuffle, flash or
 * use.
 */
using telriRaFramework.GUI;
using telriRaFramework.View;
using telriRaFramework.Scene;
using telriRaFramework.Util;
using telriRaFramework.Manager;

using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using Holoville.HOTween;


public class ZZVRP_BoxCardHand : ZZViewReceiverPanel
{
	//----------
    // privates
    //----------
    List<GameObject> cardHandObj = new List<GameObject>();
    
	//---------------------
    // Show / Hide methods
    //---------------------
    public void ShowFXBoxCardHandDraw( Hashtable _param )
    {
        StartCoroutine( ProcessBoxCardHandDraw( _param ) );
    }
    
    private IEnumerator ProcessBoxCardHandDraw( Hashtable _param )
    {
        List<ZZDP_Card.CardBoxType> cardHand = (List<ZZDP_Card.CardBoxType>)_param["cardHand"];

        // Pads the list with nulls so DrawBoxCard can assign by index. Slots 0 to 4 are filled, so
        // MaxHandBoxSize and the length of cardHand must both be at least 5.
        for ( int i = 0; i < ZZGlobalSingletonData<ZZDP_Game>.Instance.player.MaxHandBoxSize; i++ )
        {
            cardHandObj.Add( null );
        }
        
        // The deal order is the middle slot 2 first, then slots 0, 1, 3 and 4, each 0.06 s apart.
        float delay = 0.06f;
        int index = 2;
        DrawBoxCard( cardHand[index], index );
        yield return new WaitForSeconds( delay );

        index = 0;
        DrawBoxCard( cardHand[index], index );
        yield return new WaitForSeconds( delay );

        index = 1;
        DrawBoxCard( cardHand[index], index );
        yield return new WaitForSeconds( delay );

        index = 3;
        DrawBoxCard( cardHand[index], index );
        yield return new WaitForSeconds( delay );

        index = 4;
        DrawBoxCard( cardHand[index], index );
    }

    private void DrawBoxCard( ZZDP_Card.CardBoxType _type, int _index )
    {
        GameObject obj = Resources.Load<GameObject>( "CardPanel" );
		GameObject newCard = Instantiate( obj ) as GameObject;
		newCard.transform.parent = transform;
		// Each card starts above the hand at y 575 in its slot column; x is 50 + index × 50, so
		// slot 3 sits at x 200.
		newCard.transform.localPosition = new Vector3( 50 + _index * 50, 575, -1 );
		newCard.GetComponent<BoxCollider>().center = new Vector3( 23.5f, -35, 0 );
		Transform card = ZZExt_Transform.FindChildWithName( newCard.transform, "AniAnchor - CardPanel" );
		card.localPosition = new Vector3( 4, -3, -1 );
		card.GetComponent<ZZGUIModifierAlpha>().Alpha = 1.0f;

        Hashtable cardParam = new Hashtable();
        cardParam.Add( "Card_Type", _type );
		
        newCard.SendMessage( "SetIndex", _index );
        newCard.SendMessage("SetButtonIndex", _index);
        newCard.SendMessage("ShowBoxCard", cardParam, SendMessageOptions.RequireReceiver);
		
        cardHandObj[_index] = newCard;

        ZZSoundManager.Instance.PlayEffect( "SE_BX_CardAppear" );
      
		// The card slides down to y 335 in 0.12 s, the resting row that ProcessShuffle also
		// returns cards to.
		HOTween.To( newCard.transform, 0.12f, new TweenParms().Prop( "localPosition", new Vector3( 50 + _index * 50, 335, -1 ), false ).Ease( EaseType.Linear ) );
    }
    
    public void ShowFXBoxCardHandShuffle( Hashtable _param )
    {
        StartCoroutine( ProcessShuffle( _param ) );
    }
    
    private IEnumerator ProcessShuffle( Hashtable _param )
    {
        Hashtable msg = new Hashtable();
        msg.Add( "name", "Shuffle" );
        ZZScene.Instance.BroadCastViewMessage( "ShowFXMessage", msg );
        for ( int i = 0; i < ZZGlobalSingletonData<ZZDP_Game>.Instance.player.MaxHandBoxSize; i++ )
        {
            // Cards are flipped one by one, 0.06 s apart, so the backs appear in a ripple from
            // slot 0 across the hand.
            cardHandObj[i].SendMessage("FlipCardBack", _param );
            yield return new WaitForSeconds( 0.06f );
        }

        for ( int i = 0; i < ZZGlobalSingletonData<ZZDP_Game>.Instance.player.MaxHandBoxSize; i++ )
        {
            // All cards move onto slot 2's position, read when each tween is created, which stacks
            // the hand in the middle.
            HOTween.To( cardHandObj[i].transform, 0.12f, new TweenParms().Prop( "localPosition", cardHandObj[2].transform.localPosition, false ).Ease( EaseType.Linear ) );
        }

        yield return new WaitForSeconds( 0.96f );

        msg = new Hashtable();
        ZZScene.Instance.BroadCastViewMessage( "HideFXMessage", msg );
        for ( int i = 0; i < ZZGlobalSingletonData<ZZDP_Game>.Instance.player.MaxHandBoxSize; i++ )
        {
            HOTween.To( cardHandObj[i].transform, 0.12f, new TweenParms().Prop( "localPosition", new Vector3( 50 + i * 50, 335, -1 ), false ).Ease( EaseType.Linear ) );
        }

        yield return new WaitForSeconds( 0.12f );

        msg = new Hashtable();
        msg.Add( "name", "Choose" );
        ZZScene.Instance.BroadCastViewMessage( "ShowFXMessage", msg );
        for ( int i = 0; i < ZZGlobalSingletonData<ZZDP_Game>.Instance.player.MaxHandBoxSize; i++ )
        {
            cardHandObj[i].SendMessage ("ShowFXBlink");
        }

        // Touch is enabled only after the blink has started on every card.
        ZZGlobalSingletonData<ZZDP_Game>.Instance.SetTouchEnable(true);
    }
    
    public void ShowFXCardBoxUse(Hashtable _param)
    {
        StartCoroutine(ProcessCardBoxUse(_param));
    }
    
    /// <summary>
    /// Flashes every card in the hand at once, unlike the single flash in ProcessCardBoxUse.
    /// </summary>
    public void ShowBoxHandFlash(Hashtable _param)
    {
      for (int i = 0; i < ZZGlobalSingletonData<ZZDP_Game>.Instance.player.MaxHandBoxSize; ++i)
        cardHandObj[i].SendMessage("ShowFXFlash");
    }
    
    private IEnumerator ProcessCardBoxUse(Hashtable _param)
    {
        for (int i = 0; i < ZZGlobalSingletonData<ZZDP_Game>.Instance.player.MaxHandBoxSize; ++i)
        {
            cardHandObj[i].SendMessage("HideFXBlink");
        }
        
        yield return new WaitForSeconds(0.03f);

        // "index" picks the chosen slot and must be below MaxHandBoxSize.
        int index = (int)_param["index"];
        cardHandObj[index].SendMessage("ShowFXFlash");

        yield return new WaitForSeconds(0.45f);

        for (int i = 0; i < ZZGlobalSingletonData<ZZDP_Game>.Instance.player.MaxHandBoxSize; i++)
        {
            // Every other card is squashed to zero width, one after another, 0.09 s each, leaving
            // only the chosen card.
            if (i == index) continue; 

            HOTween.To( cardHandObj[i].transform, 0.09f, new TweenParms().Prop( "localScale", new Vector3( 0, 1, 1 ), false ).Ease( EaseType.Linear ) );
            yield return new WaitForSeconds( 0.09f );
        }

        yield return new WaitForSeconds(0.3f);
        // FlipBoxCardFront reads both this delay and "Card_Type" from the same table, so _param
        // must carry the box type. Hashtable.Add throws if "delay" is already present, so the same
        // table can't be passed here twice.
        _param.Add("delay", 0.09f);
        cardHandObj[index].SendMessage("FlipBoxCardFront", _param);
        yield return new WaitForSeconds(0.09f);

        // Waits out both 0.09 s halves of the flip, plus 0.99 s more, before hiding the chosen
        // card.
        yield return new WaitForSeconds(0.99f);
        cardHandObj[index].SetActive( false );
    }
}
