/*
 * Fills three active-skill slot panels from the "activeSkills" list in the parameters. Each panel
 * gets either an empty-state message, or the skill plus its slot index.
 */
using telriRaFramework.GUI;
using telriRaFramework.View;
using telriRaFramework.Manager;
using telriRaFramework.Scene;
using telriRaFramework.Util;

using System.Collections;
using System.Collections.Generic;

public class ZZVRP_ActiveSkills : ZZViewReceiverPanel
{
	public void UpdateActiveSkills( Hashtable _param )
	{
		var skillList = (List<ZZDP_Skill>)_param["activeSkills"];

		// The list must hold at least three entries, and a null entry marks an empty slot.
		for ( int i=0; i<3; i++ )
		{
			if ( skillList[i] == null )
			{
				guiObjects["Panel - ActiveSkill"+i].SendMessage("ShowEmptyPanel");
			}
			else
			{
				Hashtable parameter = new Hashtable();
				parameter.Add( "activeSkill", skillList[i] );
				guiObjects["Panel - ActiveSkill"+i].SendMessage( "UpdateActiveSkill", parameter );
				guiObjects["Panel - ActiveSkill"+i].SendMessage( "SetIndex", i );
			}
		}
	}
}
