/*
 * Sets up achievements when settings enable them. It reuses the leaderboard's PlayStoreManager if
 * there is one and otherwise creates a new one, maps each achievement name to its store ID, and
 * installs it as the AchievementManager's implementation. It then registers ten achievements, each
 * reached when a world variable equals a level target, and loads saved progress. The command
 * reports FAILED only when achievements are disabled and SUCCESS otherwise.
 */
using UnityEngine;


public class InitAchievementsCommand : AbstractCommand {

	public InitAchievementsCommand() : base(null, null) {}



	public override void Execute() {
		// With achievements disabled the command ends before any manager is created or touched.
		if (!Singleton<SettingsManager>.Instance.useAchievements) {
			_CommandDone(FAILED);
			return;
		}

		PlayStoreManager psManager;

		// The type test lets one PlayStoreManager serve both leaderboards and achievements, and it
		// falls back to a fresh object when the leaderboard uses another implementation.
		if (Singleton<LeaderboardManager>.exists && Singleton<LeaderboardManager>.Instance.leaderboardManagerImplementation != null && Singleton<LeaderboardManager>.Instance.leaderboardManagerImplementation is PlayStoreManager) {
			psManager = Singleton<LeaderboardManager>.Instance.leaderboardManagerImplementation as PlayStoreManager;
		} else {
			psManager = ZentaVel.CreateMonoBehaviourObject<PlayStoreManager>();
		}

		// World 1 Level 1
		psManager.RegisterAchievementAlias("COMPLETE_WORLD_1_1", "ACHIEVEMENT_ID_WORLD_1_1");
		// World 2 Level 1
		psManager.RegisterAchievementAlias("COMPLETE_WORLD_2_1", "ACHIEVEMENT_ID_WORLD_2_1");
		// World 3 Level 1
		psManager.RegisterAchievementAlias("COMPLETE_WORLD_3_1", "ACHIEVEMENT_ID_WORLD_3_1");
		// World 4 Level 1
		psManager.RegisterAchievementAlias("COMPLETE_WORLD_4_1", "ACHIEVEMENT_ID_WORLD_4_1");
		// World 5 Level 1
		psManager.RegisterAchievementAlias("COMPLETE_WORLD_5_1", "ACHIEVEMENT_ID_WORLD_5_1");
		
		// World 1 Level 2
		psManager.RegisterAchievementAlias("COMPLETE_WORLD_1_2", "ACHIEVEMENT_ID_WORLD_1_2");
		// World 2 Level 2
		psManager.RegisterAchievementAlias("COMPLETE_WORLD_2_2", "ACHIEVEMENT_ID_WORLD_2_2");
		// World 3 Level 2
		psManager.RegisterAchievementAlias("COMPLETE_WORLD_3_2", "ACHIEVEMENT_ID_WORLD_3_2");
		// World 4 Level 2
		psManager.RegisterAchievementAlias("COMPLETE_WORLD_4_2", "ACHIEVEMENT_ID_WORLD_4_2");
		// World 5 Level 2
		psManager.RegisterAchievementAlias("COMPLETE_WORLD_5_2", "ACHIEVEMENT_ID_WORLD_5_2");

		// The aliases must be registered on psManager before it is installed here.
		Singleton<AchievementManager>.Instance.achievementManagerImplementation = psManager;

		if (Singleton<AchievementManager>.exists && Singleton<AchievementManager>.Instance.achievementManagerImplementation != null) {
			// Parenting places the implementation's GameObject under the AchievementManager in the
			// scene hierarchy.
			Singleton<AchievementManager>.Instance.achievementManagerImplementation.transform.parent = Singleton<AchievementManager>.Instance.transform;
			Singleton<AchievementManager>.Instance.Initialize();
			
			// Each ID here matches an alias registered above. Level 1 goals are worth 75 points
			// and level 2 goals 125.
			_RegisterWorldLevelAchievement("COMPLETE_WORLD_1_1", "WORLD_1", 1, 75);
			_RegisterWorldLevelAchievement("COMPLETE_WORLD_2_1", "WORLD_2", 1, 75);
			_RegisterWorldLevelAchievement("COMPLETE_WORLD_3_1", "WORLD_3", 1, 75);
			_RegisterWorldLevelAchievement("COMPLETE_WORLD_4_1", "WORLD_4", 1, 75);
			_RegisterWorldLevelAchievement("COMPLETE_WORLD_5_1", "WORLD_5", 1, 75);
			
			_RegisterWorldLevelAchievement("COMPLETE_WORLD_1_2", "WORLD_1", 2, 125);
			_RegisterWorldLevelAchievement("COMPLETE_WORLD_2_2", "WORLD_2", 2, 125);
			_RegisterWorldLevelAchievement("COMPLETE_WORLD_3_2", "WORLD_3", 2, 125);
			_RegisterWorldLevelAchievement("COMPLETE_WORLD_4_2", "WORLD_4", 2, 125);
			_RegisterWorldLevelAchievement("COMPLETE_WORLD_5_2", "WORLD_5", 2, 125);

			// Progress is loaded after every achievement is registered.
			Singleton<AchievementManager>.Instance.LoadProgress();
		}

		_CommandDone(SUCCESS);
	}

	/// <summary>
	/// Builds one objective in which the variable named worldId must equal worldLevelTarget. For
	/// example, WORLD_3 reaching 2 meets COMPLETE_WORLD_3_2.
	/// </summary>
	private void _RegisterWorldLevelAchievement(string achievementId, string worldId, int worldLevelTarget, int pointsValue) {
		Singleton<AchievementManager>.Instance.RegisterAchievement(
			achievementId, 
			new ObjectiveTarget[] {new ObjectiveVarTarget(worldId, worldLevelTarget, ComparisonType.EQUAL, false, string.Empty, ValueDirection.ASCENDING)}, 
			pointsValue,
			false,
			false);
	}
}
