/// <summary>
/// Holds a world id and its leaderboard id, which is the world id followed by the base id. For
/// example, "WORLD_6" plus the base id forms it.
/// </summary>
public class WorldLeaderboardItem : DataItem {
	
	private string _worldId			= null;
	public string worldId {
		get { return _worldId; }
	}

	private string _leaderboardId	= null;
	public string leaderboardId {
		get { return _leaderboardId; }
	}
	
	/* Constructor
	----------------------------------------------*/
	public WorldLeaderboardItem( string worldIdIn, string leaderboardBaseIdIn, string idIn ) : base ( idIn ) {
		_worldId		= worldIdIn;
		_leaderboardId	= worldIdIn + leaderboardBaseIdIn;
	}
}
