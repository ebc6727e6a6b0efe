/// <summary>
/// Enums for monster and box kinds, game modes and dungeon events.
/// </summary>
public class GameDefine
{
	public enum MonsterType { MT_Normal, MT_Boss }

	public enum BoxType { BxT_Normal, BxT_Rare }
}

public enum GameMode { GM_Battle, GM_Box }

public enum DungeonEventType { DET_Battle, DET_Box, DET_Boss }
