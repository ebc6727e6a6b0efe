/*
 * Shows a single card. ShowCard fills in a battle card's art, frame, distance and boosted value,
 * and ShowBoxCard turns it into a plain box card. The remaining handlers flip, flash, blink, dim
 * or remove the card. Other panels drive it by SendMessage, as ZZVRP_BoxCardHand does. The flips
 * and the blink use HOTween on this transform and on its alpha modifiers. Start must run before
 * ShowFXFlash, because Start caches the flash sprite.
 */
using telriRaFramework.GUI;
using telriRaFramework.View;
using telriRaFramework.Scene;
using telriRaFramework.Util;
using telriRaFramework.Manager;

using UnityEngine;

using System;
using System.Collections;

using Holoville.HOTween;


public class ZZVRP_Card : ZZViewReceiverPanel
{
	//----------------
    // public members
    //----------------
    public   GameObject                cardAnimation;
    /// <summary>
    /// Public, so each card prefab can set its own frame prefix in the inspector; ShowCard appends
    /// the pack type name to it.
    /// </summary>
    public   string                    framePrefix = "Card_Frame_";
    
	//-----------
    // constants
    //-----------
    private  const      string         battleCardPrefix  = "Card_Battle_";
    private  const      string         boxCardPrefix     = "Card_Box_";
    
    //----------
    // privates
    //----------
    private  ZZGUIModifierSprite       spriteFlash;
    /// <summary>
    /// Slot index, kept in step with the button through the Index setter.
    /// </summary>
    private  int                       index;
    
    //-----------
    // accessors
    //-----------
    public int Index
    {
        get { return index; }
        set 
        {
            // Forwards the index to every component on this object that handles SetButtonIndex,
            // then stores it.
            gameObject.SendMessage( "SetButtonIndex", value );
            index = value; 
        }
    }
    
    public ZZDP_Card.CardBattleType   cardType;
    public ZZDP_Card.CardPackType     packType;
    public int                        cardDistance;
    public int                        cardValue;
    
    /// <summary>
    /// Kept so HideFXBlink can kill the endless blink tween, which means HideFXBlink has to follow
    /// a ShowFXBlink.
    /// </summary>
    public Tweener actBlink;
    
    //---------------------
    // Show / Hide methods
    //---------------------
    public void ShowCard( Hashtable _param )
    {
		cardType = (ZZDP_Card.CardBattleType)(int)_param["Card_Type"];
        packType = (ZZDP_Card.CardPackType)(int)_param["Pack_Type"]; 
        cardDistance = (int)_param["Distance"];
        // Types other than the four handled cases keep a rate of 1.
        float enhanceRate = 1.0f;

        ZZDP_Battle battle = ZZGlobalSingletonData<ZZDP_Game>.Instance.battle;
		switch ( cardType )
        {
        case ZZDP_Card.CardBattleType.Attack:
          enhanceRate = battle.AttackEnhance;
          break;
        case ZZDP_Card.CardBattleType.Charge:
          enhanceRate = battle.ChargeEnhance;
          break;
        case ZZDP_Card.CardBattleType.Counter:
          enhanceRate = battle.CounterEnhance;
          break;
        case ZZDP_Card.CardBattleType.Heal:
          enhanceRate = battle.HealEnhance;
          break;
        }

        // Truncated to int after scaling and adding the charge bonus. Value 10, rate 1.5,
        // SkillRate 2 and ChargeValue 3 give 33; Value 5, rate 1.25, SkillRate 1 and ChargeValue 0
        // give 6.25, which becomes 6.
        cardValue = (int)((int)_param["Value"] * enhanceRate * battle.SkillRate + battle.ChargeValue);
        
        ZZGUIModifierSprite bg = sprites["Sprite - BG"];
        bg.SpriteName = ZZVRP_Card.battleCardPrefix + cardType.ToString();

        ZZGUIModifierSprite frame = sprites["Sprite - Frame"];
        frame.SpriteName = framePrefix + packType.ToString();

        ZZGUIModifierLabel distance = labels["TextMesh - Distance"];
        distance.Text = cardDistance.ToString();
        ZZGUIModifierLabel value = labels["TextMesh - Value"];
        value.Text = cardValue.ToString();
        // The value turns gold when any bonus applies and stays white otherwise.
        if ( battle.SkillRate > 1f || enhanceRate > 1f || battle.ChargeValue > 0 )
            value.Color = new Color32( 255, 219, 112, 255 );
        else
            value.Color = Color.white;
    }

    public void ShowBoxCard( Hashtable _param )
    {
        ZZDP_Card.CardBoxType type = (ZZDP_Card.CardBoxType)(int)_param["Card_Type"];

        ZZGUIModifierSprite bg = sprites["Sprite - BG"];
        bg.SpriteName = ZZVRP_Card.boxCardPrefix + type.ToString();

        // Box cards have no frame, distance or value, so those parts are hidden.
        guiObjects["Sprite - Frame"].SetActive( false );
        guiObjects["TextMesh - Distance"].SetActive( false );
        guiObjects["TextMesh - Value"].SetActive( false );
    }

    public void FlipCardBack( Hashtable _param )
    {
        ZZSoundManager.Instance.PlayEffect( "SE_BX_CardFlash" );

        var sequence = new Sequence();
        // The x scale shrinks to 0, the back is swapped in at the midpoint through OnComplete, and
        // the scale returns to 1. Each half takes 0.03 s, so the swap happens while the card is
        // edge-on.
        sequence.Append( HOTween.To( transform, 0.03f, new TweenParms().Prop( "localScale", new Vector3( 0, 1, 1 ), false ).Ease( EaseType.Linear ).OnComplete( ShowCardBack ) ) );
        sequence.Append( HOTween.To( transform, 0.03f, new TweenParms().Prop( "localScale", new Vector3( 1, 1, 1 ), false ).Ease( EaseType.Linear ) ) );
        sequence.Play();
    }
    
    public void ShowCardBack()
    {
        guiObjects["Sprite - Back"].SetActive( true );
    }
    
    public void HideCardBack()
    {
        guiObjects["Sprite - Back"].SetActive( false );
    }
    
    public void FlipBoxCardFront( Hashtable _param )
    {
        // The box face is set before the flip, but it stays covered by the back until HideCardBack
        // runs at the halfway point.
        ShowBoxCard( _param );
        // Must be a boxed float, as ProcessCardBoxUse supplies with 0.09f; each half of the flip
        // lasts this long.
        float delay = (float)_param["delay"];

        ZZSoundManager.Instance.PlayEffect( "SE_BX_CardFlip" );

        var sequence = new Sequence();
        sequence.Append( HOTween.To( transform, delay, new TweenParms().Prop( "localScale", new Vector3( 0, 1, 1 ), false ).Ease( EaseType.Linear ).OnComplete( HideCardBack ) ) );
        sequence.Append( HOTween.To( transform, delay, new TweenParms().Prop( "localScale", new Vector3( 1, 1, 1 ), false ).Ease( EaseType.Linear ) ) );
        sequence.Play();
    }
    
    public void SetIndex( int _index )
    {
        Index = _index;
    }
    
    void DisableFlashObject()
    {
        spriteFlash.gameObject.SetActive( false );
    }
    
    public void ShowFXFlash()
    {
        spriteFlash.gameObject.SetActive( true );
        Animation anim = spriteFlash.animation;
        // DisableFlashObject is passed as the callback, the same pattern DisappearCard uses with
        // RemoveSelf.
        StartCoroutine(anim.Play("FX_Flash", true, DisableFlashObject));
    }

    public void RemoveSelf()
    {
        Destroy(gameObject);
    }

    public void ShowFXDiscardCard()
    {
        // Plays the same clip as DisappearCard but keeps the card object.
        cardAnimation.animation.Play("FX_HandCardDisappear");
    }

    public void DisappearCard()
    {
        // The card object is destroyed through RemoveSelf once the clip's callback fires.
        StartCoroutine(cardAnimation.animation.Play("FX_HandCardDisappear", true, RemoveSelf));
    }
    
    public void ShowFxCardAttack()
    {
        StartCoroutine(cardAnimation.animation.Play("FX_HandCardDisappear", true, RemoveSelf));
    }
    
    public void ShowFXDisabled()
    {
        ZZGUIModifierAlpha alphaPanel = alphas["AniAnchor - CardPanel"];
        // Dimmed to 0.1 with its collider off, so the card can't be touched until ShowFXEnabled
        // restores both.
        alphaPanel.Alpha = 0.1f;
        BoxCollider collider = GetComponent<BoxCollider>();
        collider.enabled = false;
    }
    
    public void ShowFXEnabled()
    {
        ZZGUIModifierAlpha alphaPanel = alphas["AniAnchor - CardPanel"];
        alphaPanel.Alpha = 1.0f;
        BoxCollider collider = GetComponent<BoxCollider>();
        collider.enabled = true;
    }
    
    public void ShowMask()
    {
        guiObjects["Sprite - Mask"].SetActive( true );
    }
    
    public void HideMask()
    {
        guiObjects["Sprite - Mask"].SetActive( false );
    }
    
    public void ShowFXBlink()
    {
        guiObjects["Sprite - Blink"].SetActive( true );
        alphas["Sprite - Blink"].Alpha = 0.25f;
		// Alpha starts at 0.25, rises to 0.5 over 0.99 s and falls back, looping without end (-1
		// loops, yoyo).
		actBlink = HOTween.To( alphas["Sprite - Blink"], 0.99f, new TweenParms().Prop( "Alpha", 0.5f, false ).Ease( EaseType.Linear ).Loops( -1, LoopType.Yoyo ) );
        ZZSoundManager.Instance.PlayEffect( "SE_BX_CardFlash" );
    }

    public void HideFXBlink()
    {
        guiObjects["Sprite - Blink"].SetActive( false );
        // Alpha is reset to 1 while the sprite is hidden; ShowFXBlink sets it back to 0.25 before
        // the next blink.
        alphas["Sprite - Blink"].Alpha = 1;
		actBlink.Kill();
    }

    void Start()
    {
        spriteFlash = sprites["Sprite - Flash"];
        // The flash sprite starts hidden and is shown only for the length of ShowFXFlash.
        DisableFlashObject();
    }
}
