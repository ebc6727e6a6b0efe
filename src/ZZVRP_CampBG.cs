/*
 * Drives the camp background. On start it localizes the menu button sprites. ShowCampBG then
 * either shows the Tys panel in the camp or, inside a dungeon, switches to the dungeon panels and
 * plays a repositioning sequence. Both branches end the same way, with a looping move and an eye
 * blink that reschedules itself.
 */
using telriRaFramework.GUI;
using telriRaFramework.View;
using telriRaFramework.Scene;
using telriRaFramework.Util;
using telriRaFramework.Manager;

using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

using Holoville.HOTween;


public class ZZVRP_CampBG : ZZViewReceiverPanel
{
    void Start()
    {
        // Each key is this prefix plus a menu name, such as "UI_CampMenu_Card"; the escape and
        // Facebook buttons use full keys of their own.
        string locString = "UI_CampMenu_";
        sprites["Sprite - CardsButton"].SpriteName = ZZLocalizationManager.Instance.Get( locString + "Card" );
        sprites["Sprite - CharactersButton"].SpriteName = ZZLocalizationManager.Instance.Get( locString + "Character" );
        sprites["Sprite - ItemsButton"].SpriteName = ZZLocalizationManager.Instance.Get( locString + "Item" );
        sprites["Sprite - PartnersButton"].SpriteName = ZZLocalizationManager.Instance.Get( locString + "Partner" );
        sprites["Sprite - ShopButton"].SpriteName = ZZLocalizationManager.Instance.Get( locString + "Shop" );
        sprites["Sprite - SummonButton"].SpriteName = ZZLocalizationManager.Instance.Get( locString + "Gacha" );
        sprites["Sprite - DungeonButton"].SpriteName = ZZLocalizationManager.Instance.Get( locString + "Dungeon" );
        sprites["Sprite - EscapeButton"].SpriteName = ZZLocalizationManager.Instance.Get( "UI_Menu_Escape" );
        sprites["Sprite - Facebook"].SpriteName = ZZLocalizationManager.Instance.Get( "button-facebook_rank_jp" );
    }
    
    public void ShowCampBG( Hashtable _parameter )
    {
      if ( !ZZGlobalSingletonData<ZZDP_Game>.Instance.dungeon.IsInDungeon )
      {
        ZZTweener.AlphaTo( alphas["Panel - Tys"], 0.2f, 1, 0 );
        // A looping yoyo move by (0, 4, 0) makes the panel bob up and back.
        ZZTweener.MoveTo( guiObjects["Panel - Tys"].transform, 1.5f, new Vector3( 0, 4, 0 ), 0, true, EaseType.Linear, -1, LoopType.Yoyo );
        // The first blink comes 2 to 5 s after showing; after that, ShowTysEyeBlink keeps itself
        // going.
        Invoke( "ShowTysEyeBlink", UnityEngine.Random.Range( 2f, 5f ) );
      }
      else
      {
        guiObjects["Panel - CampBG"].SetActive( false );
        guiObjects["Panel - DungeonBG"].SetActive( true );
        // In a dungeon, the stamina panel is hidden and the top UI is shown in place of the camp
        // background.
        guiObjects["Panel - Stamina"].SetActive( false );
        guiObjects["Panel - TopUI"].SetActive( true );
        StartCoroutine( ShowDungeonTysAnim() );
      }
    }
    
    IEnumerator ShowDungeonTysAnim()
    {
      // Places Tys at (189, 378). After pauses of 0.5 s and 0.3 s it moves Tys to (154, 422) at
      // unit scale. An AlphaTo call runs before each pause and after the move.
      guiObjects["Panel - Tys"].transform.localPosition = new Vector3( 189, 378, -2 );
      ZZTweener.AlphaTo( alphas["Panel - Tys"], 0, 1, 0 );
      yield return new WaitForSeconds( 0.5f );
      ZZTweener.AlphaTo( alphas["Panel - Tys"], 0.2f, 0, 0 );
      yield return new WaitForSeconds( 0.3f );
      guiObjects["Panel - Tys"].transform.localPosition = new Vector3( 154, 422, -2 );
      guiObjects["Panel - Tys"].transform.localScale = Vector3.one;
      ZZTweener.AlphaTo( alphas["Panel - Tys"], 0.1f, 1, 0 );
      yield return new WaitForSeconds( 0.1f );
      ZZTweener.MoveTo( guiObjects["Panel - Tys"].transform, 1.5f, new Vector3( 0, 4, 0 ), 0, true, EaseType.Linear, -1, LoopType.Yoyo );
      Invoke( "ShowTysEyeBlink", UnityEngine.Random.Range( 2f, 5f ) );
    }
    
    void ShowTysEyeBlink()
    {
      spriteAnimators["Sprite - Eye"].Play( "EyeBlink" );
      // Reschedules itself each time at a random 5 to 8 s, so the blinks repeat at uneven
      // intervals.
      Invoke( "ShowTysEyeBlink", UnityEngine.Random.Range( 5f, 8f ) );
    }
}
