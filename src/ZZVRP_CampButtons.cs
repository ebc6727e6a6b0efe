/*
 * Starts an alpha tween on the buttons panel through ZZTweener when the ShowCampButtons message
 * arrives.
 */
using telriRaFramework.GUI;
using telriRaFramework.View;
using telriRaFramework.Scene;
using telriRaFramework.Util;

using UnityEngine;

using System.Collections;

using Holoville.HOTween;


public class ZZVRP_CampButtons : ZZViewReceiverPanel
{
    public void ShowCampButtons( Hashtable _parameter )
    {
        ZZTweener.AlphaTo( alphas["Panel - Buttons"], 0.2f, 1, 0 );
    }
}
