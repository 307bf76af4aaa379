using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms;

/** 
* Resets all (iOS) GameCenter achievements.
* An example use would be to reset all achievements when a player restarts the game from scratch.
*/
public class ResetAchievementsCommand : AbstractCommand {
	
	public ResetAchievementsCommand(CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null) : base(resultCallbackIn, errorCallbackIn) {
	}

	public override void Execute () {
		// Runs asynchronously. The command finishes only when the callback arrives, with SUCCESS
		// or FAILED matching the flag.
		GameCenterPlatform.ResetAllAchievements(_HandleResult);
	}

	/** All done. */
	void _HandleResult (bool success) {
		UnityEngine.Debug.Log(success ? "GameCenter Achievements Reset done." : "GameCenter Achievements Reset failed.");
		if (success) {
			_CommandDone(SUCCESS);
		}
		else {
			_CommandDone(FAILED);
		}
	}
}
