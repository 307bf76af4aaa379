/// <summary>
/// Sets up leaderboards, or reports FAILED and stops if settings disable them. It reuses the
/// PlayStoreManager already acting as the achievement implementation when there is one; otherwise
/// it creates a new one. That object becomes the leaderboard implementation. Six aliases are then
/// registered on it, each mapping "WORLD_n" joined with the settings base id to
/// "LEADERBOARD_ID_WORLD_n". If the leaderboard manager exists and has an implementation, the
/// implementation is parented under the manager's transform, the manager is initialized, and the
/// same six keys are registered. Aliases are always added before Initialize, and SUCCESS is
/// reported at the end.
/// </summary>
public class InitLeaderboardCommand : AbstractCommand
{
	public InitLeaderboardCommand() : base(null, null)
	{
	}

	public override void Execute()
	{
		if (!Singleton<SettingsManager>.Instance.useLeaderboard)
		{
			base._CommandDone(AbstractCommand.FAILED, null);
			return;
		}
		PlayStoreManager playStoreManager;
		if (Singleton<AchievementManager>.exists && Singleton<AchievementManager>.Instance.achievementManagerImplementation != null && Singleton<AchievementManager>.Instance.achievementManagerImplementation is PlayStoreManager)
		{
			playStoreManager = (PlayStoreManager)Singleton<AchievementManager>.Instance.achievementManagerImplementation;
		}
		else
		{
			playStoreManager = ZentaVel.CreateMonoBehaviourObject<PlayStoreManager>();
		}
		Singleton<LeaderboardManager>.Instance.leaderboardManagerImplementation = playStoreManager;
		playStoreManager.RegisterLeaderboardAlias("WORLD_1" + Singleton<SettingsManager>.Instance.worldHeightLeaderboardBaseId, "LEADERBOARD_ID_WORLD_1");
		playStoreManager.RegisterLeaderboardAlias("WORLD_2" + Singleton<SettingsManager>.Instance.worldHeightLeaderboardBaseId, "LEADERBOARD_ID_WORLD_2");
		playStoreManager.RegisterLeaderboardAlias("WORLD_3" + Singleton<SettingsManager>.Instance.worldHeightLeaderboardBaseId, "LEADERBOARD_ID_WORLD_3");
		playStoreManager.RegisterLeaderboardAlias("WORLD_4" + Singleton<SettingsManager>.Instance.worldHeightLeaderboardBaseId, "LEADERBOARD_ID_WORLD_4");
		playStoreManager.RegisterLeaderboardAlias("WORLD_5" + Singleton<SettingsManager>.Instance.worldHeightLeaderboardBaseId, "LEADERBOARD_ID_WORLD_5");
		playStoreManager.RegisterLeaderboardAlias("WORLD_6" + Singleton<SettingsManager>.Instance.worldHeightLeaderboardBaseId, "LEADERBOARD_ID_WORLD_6");
		if (Singleton<LeaderboardManager>.exists && Singleton<LeaderboardManager>.Instance.leaderboardManagerImplementation != null)
		{
			Singleton<LeaderboardManager>.Instance.leaderboardManagerImplementation.transform.parent = Singleton<LeaderboardManager>.Instance.transform;
			Singleton<LeaderboardManager>.Instance.Initialize();
			Singleton<LeaderboardManager>.Instance.RegisterLeaderboard("WORLD_1" + Singleton<SettingsManager>.Instance.worldHeightLeaderboardBaseId);
			Singleton<LeaderboardManager>.Instance.RegisterLeaderboard("WORLD_2" + Singleton<SettingsManager>.Instance.worldHeightLeaderboardBaseId);
			Singleton<LeaderboardManager>.Instance.RegisterLeaderboard("WORLD_3" + Singleton<SettingsManager>.Instance.worldHeightLeaderboardBaseId);
			Singleton<LeaderboardManager>.Instance.RegisterLeaderboard("WORLD_4" + Singleton<SettingsManager>.Instance.worldHeightLeaderboardBaseId);
			Singleton<LeaderboardManager>.Instance.RegisterLeaderboard("WORLD_5" + Singleton<SettingsManager>.Instance.worldHeightLeaderboardBaseId);
			Singleton<LeaderboardManager>.Instance.RegisterLeaderboard("WORLD_6" + Singleton<SettingsManager>.Instance.worldHeightLeaderboardBaseId);
		}
		base._CommandDone(AbstractCommand.SUCCESS, null);
	}
}
