/*
 * Registers six worlds with WorldManager in order and chains their unlocks. From WORLD_2 on, each
 * world carries one target requiring the previous world's var to be at least 1; WORLD_1 passes
 * null. The first five worlds each get two WorldLevels. WORLD_6 gets none and instead receives a
 * leaderboard menu group registered under its id.
 */
using System.Collections.Generic;

public class InitWorldsCommand : AbstractCommand
{
	public InitWorldsCommand() : base(null, null)
	{
	}
	
	public override void Execute()
	{
		WorldManager wMgr = Singleton<WorldManager>.Instance;
		string identifier = "WORLD_1";
		string backgroundName = "BUNGALOW";
		List<WorldLevel> worldLevels;
		MenuGroup leaderboardGroup;

		// A new list is built for each world, so no two worlds share a list object.
		worldLevels = new List<WorldLevel>();
		worldLevels.Add(new WorldLevel("WORLD_1_1", 5, 2500, null));
		worldLevels.Add(new WorldLevel("WORLD_1_2", 5, 5000, null));
		wMgr.RegisterWorld(new World(identifier, backgroundName, worldLevels, null, 1.5f, 1.5f, 26, 6, 9, 0));
		
		wMgr = Singleton<WorldManager>.Instance;
		identifier = "WORLD_2";
		backgroundName = "CASTLE";
		worldLevels = new List<WorldLevel>();
		worldLevels.Add(new WorldLevel("WORLD_2_1", 7, 4000, null));
		worldLevels.Add(new WorldLevel("WORLD_2_2", 5, 7500, null));
		// For example, WORLD_2's target passes once var WORLD_1 reaches 1; WORLD_3 then checks
		// WORLD_2, and so on up to WORLD_6 checking WORLD_5.
		wMgr.RegisterWorld(new World(identifier, backgroundName, worldLevels, new ObjectiveTarget[] { new ObjectiveVarTarget("WORLD_1", 1, ComparisonType.GREATER_THAN_OR_EQUAL, false, null, ValueDirection.FREE) }, 2f, 1.5f, 19, 12, 15, 0));

		wMgr = Singleton<WorldManager>.Instance;
		identifier = "WORLD_3";
		backgroundName = "POT_OF_GOLD";
		worldLevels = new List<WorldLevel>();
		worldLevels.Add(new WorldLevel("WORLD_3_1", 9, 6000, null));
		worldLevels.Add(new WorldLevel("WORLD_3_2", 5, 10000, null));
		wMgr.RegisterWorld(new World(identifier, backgroundName, worldLevels, new ObjectiveTarget[] { new ObjectiveVarTarget("WORLD_2", 1, ComparisonType.GREATER_THAN_OR_EQUAL, false, null, ValueDirection.FREE) }, 2f, 1.5f, 19, 10, 12, 0));

		wMgr = Singleton<WorldManager>.Instance;
		identifier = "WORLD_4";
		backgroundName = "RUINS";
		worldLevels = new List<WorldLevel>();
		worldLevels.Add(new WorldLevel("WORLD_4_1", 9, 8500, null));
		worldLevels.Add(new WorldLevel("WORLD_4_2", 5, 12500, null));
		wMgr.RegisterWorld(new World(identifier, backgroundName, worldLevels, new ObjectiveTarget[] { new ObjectiveVarTarget("WORLD_3", 1, ComparisonType.GREATER_THAN_OR_EQUAL, false, null, ValueDirection.FREE) }, 2.5f, 1.5f, 19, 8, 10, 0));
		
		wMgr = Singleton<WorldManager>.Instance;
		identifier = "WORLD_5";
		backgroundName = "MINISTRY";
		worldLevels = new List<WorldLevel>();
		worldLevels.Add(new WorldLevel("WORLD_5_1", 10, 15000, null));
		worldLevels.Add(new WorldLevel("WORLD_5_2", 5, 25000, null));
		wMgr.RegisterWorld(new World(identifier, backgroundName, worldLevels, new ObjectiveTarget[] { new ObjectiveVarTarget("WORLD_4", 1, ComparisonType.GREATER_THAN_OR_EQUAL, false, null, ValueDirection.FREE) }, 2.5f, 1.5f, 16, 6, 9, 2));
		
		// WORLD_6 passes null for its level list, unlike the five worlds before it.
		Singleton<WorldManager>.Instance.RegisterWorld(new World("WORLD_6", "CLOUD_CASTLE", null, new ObjectiveTarget[] { new ObjectiveVarTarget("WORLD_5", 1, ComparisonType.GREATER_THAN_OR_EQUAL, false, null, ValueDirection.FREE) }, 2.5f, 1.5f, 19, 6, 9, 0));
		
		// This group reuses the name "Missions" from InitMissionMenuCommand's group but goes to
		// WorldManager, keyed by "WORLD_6", rather than to MenuManager.
		leaderboardGroup = new MenuGroup("Missions", -1);
		leaderboardGroup.AddMenuItem(new MenuDivider("WORLD_6", "RedLargeDivider"));
		leaderboardGroup.AddMenuItem(new DataItem("LeaderboardTop"));
		// The leaderboard item takes its base id from
		// SettingsManager.worldHeightLeaderboardBaseId, read at this point; the two data items on
		// either side frame it within the group.
		leaderboardGroup.AddMenuItem(new WorldLeaderboardItem("WORLD_6", (Singleton<SettingsManager>.Instance).worldHeightLeaderboardBaseId, "Leaderboard"));
		leaderboardGroup.AddMenuItem(new DataItem("GameCenterButton"));
		leaderboardGroup.AddMenuItem(new DataItem("LeaderboardBottom"));
		Singleton<WorldManager>.Instance.RegisterMenuGroup("WORLD_6", leaderboardGroup);
	}
}
