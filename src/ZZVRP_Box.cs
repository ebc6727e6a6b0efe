/*
 * Animates a box on the field. ShowFXBoxAppear picks the normal or luxury sprite set and fades in
 * the body and the closed lid, ShowFXBoxOpen swaps the lids instantly, ShowFXBoxDisappear fades
 * every part out with a vanish effect, and ShowFXBoxMiss plays a separate effect. The later calls
 * only change alpha, so the sprite names they show come from the appear call.
 */
using telriRaFramework.GUI;
using telriRaFramework.View;
using telriRaFramework.Scene;
using telriRaFramework.Util;

using System.Collections;

using Holoville.HOTween;


public class ZZVRP_Box : ZZViewReceiverPanel
{
    //---------------------
    // Show / Hide methods
    //---------------------
	public void ShowFXBoxAppear( Hashtable _param )
    {
        GameDefine.BoxType boxType = (GameDefine.BoxType)(int)_param["type"];
        // Any type other than the two handled cases keeps "Normal"; BxT_Rare maps to "Luxury",
        // which gives "MST_Box_Luxury_Body".
        string strType = "Normal";

        switch ( boxType )
        {
        case GameDefine.BoxType.BxT_Normal:
            strType = "Normal";
            break;
        case GameDefine.BoxType.BxT_Rare:
            strType = "Luxury";
            break;
            
        }

        sprites["Sprite - BoxBody"].SpriteName = "MST_Box_" + strType + "_Body";
        sprites["Sprite - BoxTopClosed"].SpriteName = "MST_Box_" + strType + "_Cover_Close";
        sprites["Sprite - BoxTopOpened"].SpriteName = "MST_Box_" + strType + "_Cover_Open";
        
        // The opened lid is not faded here; it stays as it is until ShowFXBoxOpen sets its alpha
        // to 1.
        HOTween.To( alphas["Sprite - BoxBody"], 0.09f, new TweenParms().Prop( "Alpha", 1f, false ).Ease( EaseType.Linear ) );
		HOTween.To( alphas["Sprite - BoxTopClosed"], 0.09f, new TweenParms().Prop( "Alpha", 1f, false ).Ease( EaseType.Linear ) );
    }

    public void ShowFXBoxOpen( Hashtable _param )
    {
        alphas["Sprite - BoxTopClosed"].Alpha = 0;
        alphas["Sprite - BoxTopOpened"].Alpha = 1;
    }

    public void ShowFXBoxDisappear( Hashtable _param )
    {
		HOTween.To( alphas["Sprite - BoxTopClosed"], 0.6f, new TweenParms().Prop( "Alpha", 0f, false ).Ease( EaseType.Linear ) );
        HOTween.To( alphas["Sprite - BoxTopOpened"], 0.6f, new TweenParms().Prop( "Alpha", 0f, false ).Ease( EaseType.Linear ) );
        HOTween.To( alphas["Sprite - BoxBody"], 0.6f, new TweenParms().Prop( "Alpha", 0f, false ).Ease( EaseType.Linear ) );
        guiObjects["FX_Monster_Vanish"].SetActive( true );
    }

    public void ShowFXBoxMiss( Hashtable _param )
    {
        guiObjects["FX_Box_Miss"].SetActive( true );
    }
}
