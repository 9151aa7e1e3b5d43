/// <summary>
/// Achievement identifiers, numbered from one; the last seven carry an FS prefix.
/// </summary>
public enum eAchievement
{	
	reach_vulcan=1,
	max_upgrade=2,
	kill_birds=3,
	FS_JUMP_ON_BEACHBALL=4,
	FS_PLAY100=5,
	FS_1000stars=6,
	FS_REACHSPEED=7,
	FS_FIRSTJUMP=8,
	FS_MYSTERYBOX=9,
	FS_SURIVIVEVULCAN=10,
	}
