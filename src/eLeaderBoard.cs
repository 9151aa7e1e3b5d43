/// <summary>
/// Leaderboard identifiers, numbered one to four.
/// </summary>
public enum eLeaderBoard{	
	distance=1,
	playcount=2,
	reachvulcano=3,
	maximus=4
}
