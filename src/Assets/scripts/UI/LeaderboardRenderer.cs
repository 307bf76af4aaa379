/*
 * Draws a friends-only, all-time online leaderboard for one world. When there is no online
 * manager, or it failed to authenticate or is unavailable, it draws a local table of five fixed
 * enemy scores plus the player's best instead. SetData and the authentication and state-change
 * handlers all lead into _LoadScores, which either shows a spinner and requests scores or builds
 * the local table. Both paths end in _HandleScoresLoaded, which sorts and pads the scores, lays
 * out LeaderboardItem rows 45 units apart, and then asks the parent table to reposition.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Pathfinding;
using Research.Engine;
using UnityEngine.SocialPlatforms;

public class LeaderboardRenderer : MenuItemRenderer
{
	#region constants
	private const int _MIN_SCORE_COUNT = 3;
	private const int _MAX_SCORE_COUNT = 7;
	#endregion
	
	#region private variables
	private List<ScoreData> _scores;

	/// <summary>
	/// Set only when the leaderboard implementation is an online manager; while it is null, every
	/// load shows the local table.
	/// </summary>
	private IOnlineLeaderboardManager _leaderboardManager;
	#endregion
	
#region overrides
protected override void _Init()
{
	base._Init();
	
	// The state-change listener is not added when this starts during pause, so in that case a
	// return to MAIN does not reload the scores.
	if (Singleton<StateManager>.Instance.state != StateName.PAUSE)
	{
		Singleton<EventManager>.Instance.AddEventListener(StateEvent.CHANGE, _HandleStateChanged);
	}
	
	if (Singleton<LeaderboardManager>.Instance.leaderboardManagerImplementation != null 
	    && Singleton<LeaderboardManager>.Instance.leaderboardManagerImplementation is IOnlineLeaderboardManager)
	{
		_leaderboardManager = (IOnlineLeaderboardManager) Singleton<LeaderboardManager>.Instance.leaderboardManagerImplementation;
		_leaderboardManager.AuthenticationResult += _HandleAuthenticationResult;
		
		// A spinner is shown until authentication reports back; _HandleAuthenticationResult then
		// loads the scores or falls back to the local table.
		if (_leaderboardManager.authenticationFailed || _leaderboardManager.serviceUnavailable)
		{
			_ShowLocalLeaderboard();
		}
		else
		{
			_ShowLoader();
		}
	}
	else
	{
		_ShowLoader();
	}
}

protected override void _Cleanup()
{
	
	
	if(Singleton<EventManager>.exists)
	{
		Singleton<EventManager>.Instance.RemoveEventListener(StateEvent.CHANGE, _HandleStateChanged);
	}
	
	if (_leaderboardManager != null)
			_leaderboardManager.AuthenticationResult -= _HandleAuthenticationResult;
	
	base._Cleanup();
}

public override void SetData(DataItem item)
{
	_menuItem = item;
	_LoadScores(); 
}
#endregion

#region private methods
/// <summary>
/// Deactivating each child first hides it at once, since Destroy only takes effect at the end of
/// the frame.
/// </summary>
private void _ClearContents()
{
	var childs = ZentaVel.GetChildGameObjects(gameObject);
	if (childs != null && childs.Length > 0)
	{
		foreach(var child in childs)
		{
			child.SetActive(false);
			Destroy(child);
		}
	}
}

/// <summary>
/// Names and scores pair by index, so both arrays must keep the same length.
/// </summary>
private string[] _ENEMY_NAMES			= new string[] { "EnemyObstacle", "EnemySpeedUp", "EnemyIce", "EnemyInvisible", "EnemyLarge" };
private int[] _ENEMY_SCORES				= new int[] { 700, 900, 1100, 1300, 1500 };

private void _ShowLoader()
{
	_ClearContents();
	
	var _loader = NGUITools.AddChild(gameObject, (GameObject) Singleton<ResourceManager>.Instance.GetByName("LeaderboardSpinner"));
	_loader.transform.localPosition = new Vector3(0, 45, -1);
	
	_RemoveUIPanels(gameObject);
	_RepositionTable();
}

/// <summary>
/// The player row gets userId "-1", the same id used for the current player when no user is signed
/// in, so in that case it is highlighted.
/// </summary>
private void _ShowLocalLeaderboard()
{
	var count			= _ENEMY_NAMES.Length;
	var data 			= new ScoreData[count + 1];
	
	for (var i = 0; i < count; i++)
	{
		var scoreData 	= new ScoreData();
		scoreData.userId = i.ToString();
		scoreData.score = _ENEMY_SCORES[i];
		scoreData.formattedScore = scoreData.score.ToString();
		scoreData.userName = Singleton<LanguageManager>.Instance.GetById(_ENEMY_NAMES[i]);
		data[i] = scoreData;
	}
	
	var userScoreData 		= new ScoreData();
	userScoreData.userId = "-1";
	// The stored best is read as a float under the world id plus "Score_MaxOverall" and rounded to
	// an int by Convert.ToInt32.
	userScoreData.score = Convert.ToInt32(Singleton<VarManager>.Instance.GetVar<float>(leaderboardItem.worldId + "Score_MaxOverall"));
	userScoreData.formattedScore = userScoreData.score.ToString();
	userScoreData.userName = Singleton<LanguageManager>.Instance.GetById("PLAYER_NAME");
	data[count] = userScoreData;
	
	_HandleScoresLoaded(data);
}

private void _LoadScores()
{
	if (_leaderboardManager != null)
	{
		if (_leaderboardManager.authenticationFailed || _leaderboardManager.serviceUnavailable)
		{
			_ShowLocalLeaderboard();
		}
		else
		{
			_ShowLoader();
			
			Singleton<LeaderboardManager>.Instance.LoadScores(leaderboardItem.leaderboardId, _HandleScoresLoaded, UserScope.FriendsOnly, TimeScope.AllTime);
			return;
		}
	}
	else
	{
		_ShowLocalLeaderboard();
	}
}

private void _RepositionTable()
{
	var table = ZentaVel.FindComponentInParent<UIRelativeTable>(gameObject, false);
	if (table != null)
		table.repositionNow = true;
}

#endregion

#region handlers
/// <summary>
/// After a success the handler unsubscribes, so later authentication results cannot trigger another
/// load.
/// </summary>
private void _HandleAuthenticationResult(bool success)
{
	if (success)
	{
		if (_leaderboardManager != null)
			_leaderboardManager.AuthenticationResult -= _HandleAuthenticationResult;
		
		_LoadScores();
	}
	else
	{
		_ShowLocalLeaderboard();
	}
}

private void _HandleStateChanged(BaseEvent evt)
{
	var stateEvent				= (StateEvent) evt;

	if (stateEvent.stateName == StateName.MAIN)
	{
		_LoadScores();
	}
}

private void _HandleScorePosted(BaseEvent evt)
{
	_LoadScores();
}

private void _HandleScoresLoaded(ScoreData[] scores)
{
	#region the object may already be destroyed when the scores arrive
	if (this.gameObject == null)
		return;
	#endregion
	
	_ClearContents();
	
	#region constants
	var _medalPopPlayersNumber = 3;
	var _maxPlayersNumber = 7;
	#endregion
	
	#region create score list and sort by score
	_scores = new List<ScoreData>(scores);
	// Negating CompareTo puts the highest score first; for example, 700, 1500, 900 becomes 1500,
	// 900, 700.
	_scores.Sort(delegate(ScoreData s1, ScoreData s2) { 
		return -s1.score.CompareTo(s2.score); 
	});
	#endregion
	
	#region add missing entries if not enough scores given (3 is required)
	// Pads the list to three entries with zero-score ". . ." rows and empty user ids, so the three
	// medal rows always exist.
	while (_scores.Count < _medalPopPlayersNumber )
	{
		var scoreData = new ScoreData();
		scoreData.userId = "";
		scoreData.score  = 0;
		scoreData.formattedScore = "0";
		scoreData.userName = ". . .";
		_scores.Add(scoreData);
	}
	#endregion

	#region calc counter for rendering
	int renderRamp                = Mathf.Min(_maxPlayersNumber, _scores.Count);
	bool isCurrentPlayerInTop6    = false;
	int  currentPlayerId          = -1;
	string currentPlayerIdStr     = "-1";
	// Without a signed-in user the id stays "-1", which matches the player row of the local table.
	if (Singleton<LeaderboardManager>.Instance.currentUser != null)
		currentPlayerIdStr        = ((IUserProfile) Singleton<LeaderboardManager>.Instance.currentUser).id;
	
	for (int i = 0; i < _scores.Count; i++)
	{
		var scoreData = _scores[i];		
		if (scoreData.userId == currentPlayerIdStr)
		{
			currentPlayerId = i;
			break;
		}
	}
	
	for (int i = 0; i < renderRamp; i++)
	{
		var scoreData = _scores[i];			
		if (scoreData.userId == currentPlayerIdStr)
		{	
			isCurrentPlayerInTop6 = true;
			break;
		}
	}
	
	int _userId = 1;
	#endregion
	
    #region render data  
	GameObject item;
    
    // Draws the plain top list unless there are at least seven scores and the player sits below
    // the seventh row.
    if (isCurrentPlayerInTop6 || currentPlayerId == -1 || _scores.Count < _maxPlayersNumber)
    {
        //Standard Top-7
        for (int i = 0; i < renderRamp; i++)
        {
            var scoreData = _scores[i];
            item = NGUITools.AddChild(gameObject, (GameObject) Singleton<ResourceManager>.Instance.GetByName("LeaderboardItem"));
            item.transform.localPosition = new Vector3(0, -1 * i * 45, 0);
            // _userId starts at 1, so the first row gets the light background and the second the
            // dark one, alternating from there.
            item.GetComponent<LeaderboardItemRenderer>().Init(scoreData, (i + 1), scoreData.userId == currentPlayerIdStr, _userId++ % 2 == 0);
        }
    }
    else
    {
        //Top-3, a gap and the current player's neighbourhood
		int count = 0;
        for (int i = 0; i < _medalPopPlayersNumber; i++)
        {
            var scoreData = _scores[i];
            item = NGUITools.AddChild(gameObject, (GameObject) Singleton<ResourceManager>.Instance.GetByName("LeaderboardItem"));
            item.transform.localPosition = new Vector3(0, -1 * count++ * 45, 0);
            item.GetComponent<LeaderboardItemRenderer>().Init(scoreData, (i + 1), scoreData.userId == currentPlayerIdStr, _userId++ % 2 == 0);
        }
		item = NGUITools.AddChild(gameObject, (GameObject) Singleton<ResourceManager>.Instance.GetByName("LeaderboardItem"));
        item.transform.localPosition = new Vector3(0, -1 * count++ * 45, 0);
		// The gap row: a null score renders as "( . . . )" with no rank.
		item.GetComponent<LeaderboardItemRenderer>().Init(null, 0, false, _userId++ % 2 == 0);
		int fromIndex;
		int toIndex;
		// The player's index is at least 7 here, so the window never overlaps the top three. With
		// ten scores, a player at index 8 shows ranks 8 to 10, and a player at the last index, 9,
		// also shows ranks 8 to 10, so three rows are kept.
		if (currentPlayerId == (_scores.Count - 1))
        {
            fromIndex = currentPlayerId - 2;
            toIndex = currentPlayerId;
        }
        else
        {
            fromIndex = currentPlayerId - 1;
            toIndex = currentPlayerId + 1;
        }
        for (int i = fromIndex; i <= toIndex; i++)
        {
            var scoreData = _scores[i];
            item = NGUITools.AddChild(gameObject, (GameObject) Singleton<ResourceManager>.Instance.GetByName("LeaderboardItem"));
            item.transform.localPosition = new Vector3(0, -1 * count++ * 45, 0);
            item.GetComponent<LeaderboardItemRenderer>().Init(scoreData, (i + 1), scoreData.userId == currentPlayerIdStr, _userId++ % 2 == 0);
        }
    }
	#endregion
	
	
	// These steps run only after all rows exist, and the table repositions last so that it
	// measures the new rows.
	ZentaVel.SetLayerRecursively(gameObject, gameObject.layer);
	_RemoveUIPanels(gameObject);
	
	_RepositionTable();
}
#endregion

#region private properties
/// <summary>
/// Supplies leaderboardId and worldId; it is null when the menu item is not a WorldLeaderboardItem.
/// </summary>
private WorldLeaderboardItem leaderboardItem
{
	get
	{
		return _menuItem as WorldLeaderboardItem;
	}
}
#endregion
}
