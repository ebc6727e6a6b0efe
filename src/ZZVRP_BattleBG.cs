/*
 * Turns on the boss battle background effect and its sprite when the ShowBGBoss message arrives.
 */
using telriRaFramework.GUI;
using telriRaFramework.View;
using telriRaFramework.Manager;
using telriRaFramework.Scene;
using telriRaFramework.Util;

using System.Collections;

public class ZZVRP_BattleBG : ZZViewReceiverPanel
{
	//--------
	// public
	//--------
	public void ShowBGBoss(Hashtable _param)
	{
		guiObjects["FX_BG_Boss"].SetActive(true);
		guiObjects["Sprite - BossBG"].SetActive(true);
	}
}
