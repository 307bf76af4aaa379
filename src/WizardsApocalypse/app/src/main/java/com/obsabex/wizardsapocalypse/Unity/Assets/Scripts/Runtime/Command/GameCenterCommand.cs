/*
 * Keeps per-world leaderboard scores in step with the best scores stored locally.
 * RegisterLeaderboardScoreEventsCommand connects each of six worlds to LeaderboardManager.
 * SynchGameCenterCommand runs one SynchLeaderboardCommand per world, and each of those loads
 * friends-only, all-time scores and reports the local best when it is higher or absent. All three
 * end with FAILED when SettingsManager has leaderboards turned off. Both world loops build the
 * leaderboard id as the world id plus worldHeightLeaderboardBaseId, and the variable as the world
 * id plus "Score_MaxOverall", so the two must build these strings the same way.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class RegisterLeaderboardScoreEventsCommand : AbstractCommand
{
	public RegisterLeaderboardScoreEventsCommand() : base()
	{
		
	}
	
	public override void Execute()
	{
		if( !SettingsManager.Instance.useLeaderboard )
		{
			_CommandDone(FAILED);	
			return;
		} 
		
		// With no leaderboard implementation present, nothing is registered, yet the command still
		// ends with SUCCESS.
		if(LeaderboardManager.exists && LeaderboardManager.Instance.leaderboardManagerImplementation != null)
		{
			_RegisterReportScoreEvent("WORLD_1");
			_RegisterReportScoreEvent("WORLD_2");
			_RegisterReportScoreEvent("WORLD_3");
			_RegisterReportScoreEvent("WORLD_4");
			_RegisterReportScoreEvent("WORLD_5");
			_RegisterReportScoreEvent("WORLD_6");
		}
		
		_CommandDone(SUCCESS);
	}
	
	private void _RegisterReportScoreEvent(string worldId)
	{
		// For "WORLD_2", the first and third arguments are both "WORLD_2Score_MaxOverall", and the
		// second is "WORLD_2" followed by the base id.
		LeaderboardManager.Instance.RegisterReportScoreEvent(worldId + "Score_MaxOverall", worldId + SettingsManager.Instance.worldHeightLeaderboardBaseId, worldId + "Score_MaxOverall");
	}
}

public class SynchGameCenterCommand : AbstractCommand
{
	public SynchGameCenterCommand() : base()
	{
		
	}
	
	public override void Execute()
	{
		if( !SettingsManager.Instance.useLeaderboard )
		{
			_CommandDone(FAILED);	
			return;
		} 
		
		// Each sub-command runs inline with no callbacks and applies its own setting and manager
		// checks; this command reports SUCCESS without looking at their results.
		new SynchLeaderboardCommand("WORLD_1" + SettingsManager.Instance.worldHeightLeaderboardBaseId,  "WORLD_1Score_MaxOverall").Execute();
		new SynchLeaderboardCommand("WORLD_2" + SettingsManager.Instance.worldHeightLeaderboardBaseId,  "WORLD_2Score_MaxOverall").Execute();
		new SynchLeaderboardCommand("WORLD_3" + SettingsManager.Instance.worldHeightLeaderboardBaseId,  "WORLD_3Score_MaxOverall").Execute();
		new SynchLeaderboardCommand("WORLD_4" + SettingsManager.Instance.worldHeightLeaderboardBaseId,  "WORLD_4Score_MaxOverall").Execute();
		new SynchLeaderboardCommand("WORLD_5" + SettingsManager.Instance.worldHeightLeaderboardBaseId,  "WORLD_5Score_MaxOverall").Execute();
		new SynchLeaderboardCommand("WORLD_6" + SettingsManager.Instance.worldHeightLeaderboardBaseId,  "WORLD_6Score_MaxOverall").Execute();
		
		_CommandDone(SUCCESS);
	}
}

public class SynchLeaderboardCommand : AbstractCommand
{
	private string _leaderboardId;
	private string _varName;
	
	public SynchLeaderboardCommand(string leaderboardId, string varName, CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null) : base(resultCallbackIn, errorCallbackIn)
	{
		_leaderboardId = leaderboardId;
		_varName = varName;
	}
	
	public override void Execute()
	{
		if( !SettingsManager.Instance.useLeaderboard )
		{
			_CommandDone(FAILED);	
			return;
		} 
		
		if(LeaderboardManager.exists && LeaderboardManager.Instance.leaderboardManagerImplementation != null)
		{
			// SUCCESS below is reported as soon as the request is issued; the comparison in
			// _HandleScoresLoaded is not awaited here.
			LeaderboardManager.Instance.LoadScores(_leaderboardId, _HandleScoresLoaded, UserScope.FriendsOnly, TimeScope.AllTime);
		}
		
		_CommandDone(SUCCESS);
	}
	
	/// <summary>
	/// Reports the local score only when it differs from the last synched score and the loaded list
	/// has no equal-or-higher entry for the current user. Example: last synched 500, local 800,
	/// loaded entry 600, so 800 is reported; with a loaded entry of 900, nothing is reported.
	/// </summary>
	private void _HandleScoresLoaded(ScoreData[] scores)
	{
		if(LeaderboardManager.Instance.currentUser != null)
		{
			int lastReportedScore = LeaderboardManager.Instance.GetLastSynchedScore(_leaderboardId);
			// The float variable is truncated toward zero, so 1234.9 is compared as 1234.
			int localScore = (int)VarManager.Instance.GetVar<float>(_varName);
			
			if(lastReportedScore != localScore)
			{	
				Debug.Log("Last registered posted score and local score for leaderboard [" + _leaderboardId + "] not equal, checking GameCenter scores...");
			
				string currentUserId = LeaderboardManager.Instance.currentUser.id;
				// A null list reports nothing, even when the two scores differ.
				if(scores != null)
				{
					foreach(ScoreData score in scores)
					{
						if(score.userId == currentUserId)
						{
							if(score.score < localScore)
							{
								Debug.Log("\n\n--------------------\n\nWe should report a new highscore!\nHigscore in GC: " + score.score + "\nHighscore local: " + localScore + "\n\n--------------------\n\n");
								LeaderboardManager.Instance.ReportScore(_leaderboardId, localScore);
							}
							
							return;
						}
					}
				
					// Reached only when no loaded entry belongs to the current user, so the local
					// score goes out as the first one.
					Debug.Log("\n\n--------------------\n\nWe should report a first highscore!\nHighscore local: " + localScore + "\n\n--------------------\n\n");
					LeaderboardManager.Instance.ReportScore(_leaderboardId, localScore);
				}
			}
		}
	}
}
