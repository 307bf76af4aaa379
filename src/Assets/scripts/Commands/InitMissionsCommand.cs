/*
 * Registers the game's missions with MissionManager, grouped by world (WORLD_1 to WORLD_5), each
 * as an id, an optional second string, a world name and an array of targets. It first reads the
 * power-up list from PowerUpManager to build one target per power-up, so the power-ups must be
 * registered before Execute runs. Most targets are VarMissionTarget instances that pair a tracked
 * variable name with a two-value float array and, where given, a comparison type. Missions with
 * several targets combine a goal counter with limits such as zero rotations, zero mana or staying
 * under a checkpoint count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InitMissionsCommand : AbstractCommand {

    /// <summary>
    /// Passes null for both base arguments; the command takes no input and gets all its data from
    /// singletons when Execute runs.
    /// </summary>
    public InitMissionsCommand() : base(null, null)
    {

    }

    public override void Execute()
    {
        // The list is read when Execute runs, not when the command is built, so only power-ups
        // registered before that point get a target here.
        List<PowerUp> powerUps = Singleton<PowerUpManager>.Instance.powerUps;
        // The array has one slot per registered power-up; if none are registered it is empty. It
        // becomes the whole target list of USE_SPELLS_IN_GAME_LEVEL02 in World 5, the only
        // registration that also sets treasureChestReward.
        VarMissionTarget[] targets = new VarMissionTarget[powerUps.Count];
        for(int i=0; i<powerUps.Count; i++)
        {
            PowerUp powerUp = powerUps[i];
            // The variable name is the power-up id with "_Count" appended, so an id of "X" gives
            // "X_Count"; every one of these targets gets the same { 1, 1 } array and the
            // constructor's default comparison.
            targets[i] = new VarMissionTarget(powerUp.id+"_Count", new float[] { 1, 1 });
        }

        // World 1
        Singleton<MissionManager>.Instance.RegisterMission("PLAY_TOTAL_GAMES_LEVEL01", "WORLD_1",
            new MissionTarget[] { new VarMissionTarget("WORLD_1GamesPlayed_Total", new float[] { 3, 3 },
            MissionTargetComparisonType.HIGHER_THAN_OR_EQUAL, true, "{GAMES_LEFT}") });
        
        // Calls with two leading strings use the overload that takes an extra string between the
        // mission id and the world name; the PLAY_TOTAL_GAMES call above omits it and goes
        // straight to the world.
        Singleton<MissionManager>.Instance.RegisterMission("REACH_CHECKPOINT_LEVEL01", "REACH_CHECKPOINT", "WORLD_1",
            new MissionTarget[] { new VarMissionTarget("Checkpoints", new float[] { 1, 1 }) });

        // Cumulative targets use a variable name prefixed with the world string, as in
        // "WORLD_1CoinsEarned_Total". They also pass the comparison positionally, then true, then
        // a brace-wrapped token such as "{COINS_LEFT}".
        Singleton<MissionManager>.Instance.RegisterMission("EARN_COINS_TOTAL_LEVEL01", "EARN_COINS_TOTAL", "WORLD_1",
            new MissionTarget[] { new VarMissionTarget("WORLD_1CoinsEarned_Total", new float[] { 750, 750 },
            MissionTargetComparisonType.HIGHER_THAN_OR_EQUAL, true, "{COINS_LEFT}") });
        
        // Each extra target adds a condition: DroppedBricks and DiscaredBricks are compared
        // LOWER_THAN_OR_EQUAL against 0, so a count of 0 satisfies them and 1 does not.
        Singleton<MissionManager>.Instance.RegisterMission("REACH_CHECKPOINT_NO_DROP_LEVEL01", "REACH_CHECKPOINT_NO_DROP", "WORLD_1",
            new MissionTarget[] {
                new VarMissionTarget("Checkpoints", new float[] { 2, 2 }),
                new VarMissionTarget("DroppedBricks", new float[] { 0, 0 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN_OR_EQUAL),
                new VarMissionTarget("DiscaredBricks", new float[] { 0, 0 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN_OR_EQUAL)
            });
        
        // Score_MaxInGame is the variable for every REACH_HEIGHT mission; the thresholds in this
        // file grow by world, from 400 here up to 2500 for the last World 5 mission.
        Singleton<MissionManager>.Instance.RegisterMission("REACH_HEIGHT_LEVEL01", "REACH_HEIGHT", "WORLD_1",
            new MissionTarget[] {
                new VarMissionTarget("Score_MaxInGame", new float[] { 400, 400 })
            });

        // Checkpoints compared LOWER_THAN against 1 accepts only a count of 0, so the brick target
        // is paired with a no-checkpoint condition. From this call on, every World 1 registration
        // passes showIfOpportunityMissionsAreEnabled: true.
        Singleton<MissionManager>.Instance.RegisterMission("BUILD_WITH_BRICK_BEFORE_CHKPNT_LVL04", "BUILD_TOWER_WITH_BRICK_BEFORE_CHECKPOINT", "WORLD_1",
            new MissionTarget[] {
                new VarMissionTarget("BricksInTower_MaxInGame", new float[] { 15, 15 }),
                new VarMissionTarget("Checkpoints", new float[] { 1, 1 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN)
            },
            showIfOpportunityMissionsAreEnabled: true);

        // The three-string-less overload still accepts the named
        // showIfOpportunityMissionsAreEnabled argument, so the flag does not depend on the extra
        // second string.
        Singleton<MissionManager>.Instance.RegisterMission("USE_UPGRADED_SPELL_LEVEL02", "WORLD_1",
            new MissionTarget[] {
                new VarMissionTarget("MaxPowerupLevelUsed", new float[] { 3, 3 })
            },
            showIfOpportunityMissionsAreEnabled: true);

        // Rotates compared LOWER_THAN_OR_EQUAL against 0 adds a no-rotation condition beside the
        // 500 score target.
        Singleton<MissionManager>.Instance.RegisterMission("REACH_HEIGHT_NO_ROTATE_LEVEL04", "REACH_HEIGHT_NO_ROTATE", "WORLD_1",
            new MissionTarget[] {
                new VarMissionTarget("Score_MaxInGame", new float[] { 500, 500 }),
                new VarMissionTarget("Rotates", new float[] { 0, 0 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN_OR_EQUAL)
            },
            showIfOpportunityMissionsAreEnabled: true);
        
        // Same Checkpoints variable as REACH_CHECKPOINT_LEVEL01, with the array raised from { 1, 1
        // } to { 6, 6 }.
        Singleton<MissionManager>.Instance.RegisterMission("REACH_CHECKPOINT_LEVEL05", "REACH_CHECKPOINT", "WORLD_1",
            new MissionTarget[] { new VarMissionTarget("Checkpoints", new float[] { 6, 6 }) }, showIfOpportunityMissionsAreEnabled: true);

        Singleton<MissionManager>.Instance.RegisterMission("BUILD_WITH_BRICKS_LEVEL04", "BUILD_TOWER_WITH_BRICKS", "WORLD_1",
            new MissionTarget[] { new VarMissionTarget("BricksInTower_MaxInGame", new float[] { 175, 175 }) }, showIfOpportunityMissionsAreEnabled: true);



        // World 2
        Singleton<MissionManager>.Instance.RegisterMission("SURVIVE_ENEMIES_LEVEL01", "WORLD_2",
            new MissionTarget[] { new VarMissionTarget("Enemy_End", new float[] { 1, 1 }) });

        // The world-prefixed "_Total" name is a cumulative count, while USE_PETRIFY_SPELLS_IN_GAME
        // further down tracks the unprefixed "UpgradableStabilize_Count" with the same 5 threshold
        // and token.
        Singleton<MissionManager>.Instance.RegisterMission("USE_5_PETRIFY_SPELLS_TOTAL", "WORLD_2",
            new MissionTarget[] { new VarMissionTarget("WORLD_2UpgradableStabilize_Count_Total", new float[] { 5, 5 },
            MissionTargetComparisonType.HIGHER_THAN_OR_EQUAL, true, "{SPELLS_LEFT}") });

        Singleton<MissionManager>.Instance.RegisterMission("BUILD_WITH_BRICKS_LEVEL01", "BUILD_TOWER_WITH_BRICKS", "WORLD_2",
            new MissionTarget[] { new VarMissionTarget("BricksInTower_MaxInGame", new float[] { 30, 30 }) });

        // Same two-target shape as REACH_HEIGHT_NO_ROTATE_LEVEL04 in World 1, but with a 250 score
        // target.
        Singleton<MissionManager>.Instance.RegisterMission("REACH_HEIGHT_NO_ROTATE_LEVEL01", "REACH_HEIGHT_NO_ROTATE", "WORLD_2",
            new MissionTarget[] {
                new VarMissionTarget("Score_MaxInGame", new float[] { 250, 250 }),
                new VarMissionTarget("Rotates", new float[] { 0, 0 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN_OR_EQUAL)
            });

        // The one-checkpoint limit again leaves only a Checkpoints count of 0 passing, here beside
        // an 8-brick target.
        Singleton<MissionManager>.Instance.RegisterMission("BUILD_WITH_BRICK_BEFORE_CHKPNT_LVL01", "BUILD_TOWER_WITH_BRICK_BEFORE_CHECKPOINT", "WORLD_2",
            new MissionTarget[] {
                new VarMissionTarget("BricksInTower_MaxInGame", new float[] { 8, 8 }),
                new VarMissionTarget("Checkpoints", new float[] { 1, 1 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN)
            });

        // A string target rather than a float one: with NOT_IN_SET, the SelectedHat value must be
        // outside { "NONE", "HAT_FEMALE" }, so "NONE" fails and any other hat name passes.
        Singleton<MissionManager>.Instance.RegisterMission("EQUIP_A_HAT", "WORLD_2",
            new MissionTarget[] { new StringVarInSetAtStartMissionTarget("SelectedHat", new List<String>() { "NONE", "HAT_FEMALE" },
                missionTargetComparisonType: MissionTargetComparisonType.NOT_IN_SET)
            });

        Singleton<MissionManager>.Instance.RegisterMission("REACH_HEIGHT_LEVEL02", "REACH_HEIGHT", "WORLD_2",
            new MissionTarget[] { new VarMissionTarget("Score_MaxInGame", new float[] { 500, 500 }) });

        // From here to the end of World 2, every registration passes
        // showIfOpportunityMissionsAreEnabled: true.
        Singleton<MissionManager>.Instance.RegisterMission("SURVIVE_ENEMIES_LEVEL05", "WORLD_2",
            new MissionTarget[] { new VarMissionTarget("Enemy_End", new float[] { 5, 5 }) }, showIfOpportunityMissionsAreEnabled: true);

        Singleton<MissionManager>.Instance.RegisterMission("REACH_HEIGHT_LEVEL06", "REACH_HEIGHT", "WORLD_2",
            new MissionTarget[] { new VarMissionTarget("Score_MaxInGame", new float[] { 1250, 1250 }) }, showIfOpportunityMissionsAreEnabled: true);

        // Uses the per-game counter name without the world prefix, unlike
        // USE_5_PETRIFY_SPELLS_TOTAL, while keeping the same positional comparison, flag and
        // "{SPELLS_LEFT}" token.
        Singleton<MissionManager>.Instance.RegisterMission("USE_PETRIFY_SPELLS_IN_GAME", "WORLD_2",
            new MissionTarget[] { new VarMissionTarget("UpgradableStabilize_Count", new float[] { 5, 5 },
            MissionTargetComparisonType.HIGHER_THAN_OR_EQUAL, true, "{SPELLS_LEFT}") }, showIfOpportunityMissionsAreEnabled: true);

        // Three targets at once: a checkpoint count of 3 plus Rotates and ManaUsed both held to at
        // most 0.
        Singleton<MissionManager>.Instance.RegisterMission("REACH_CHKPNT_NO_ROTATE_NO_MANA_LVL01", "WORLD_2",
            new MissionTarget[] {
                new VarMissionTarget("Checkpoints", new float[] { 3, 3 }),
                new VarMissionTarget("Rotates", new float[] { 0, 0 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN_OR_EQUAL),
                new VarMissionTarget("ManaUsed", new float[] { 0, 0 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN_OR_EQUAL)
            }, showIfOpportunityMissionsAreEnabled: true);

        // 199 is the largest BricksInTower_MaxInGame threshold registered in this file.
        Singleton<MissionManager>.Instance.RegisterMission("BUILD_WITH_BRICKS_LEVEL06", "BUILD_TOWER_WITH_BRICKS", "WORLD_2",
            new MissionTarget[] { new VarMissionTarget("BricksInTower_MaxInGame", new float[] { 199, 199 }) }, showIfOpportunityMissionsAreEnabled: true);



        // World 3
        Singleton<MissionManager>.Instance.RegisterMission("USE_UPGRADED_SPELL_LEVEL01", "WORLD_3",
            new MissionTarget[] {
                new VarMissionTarget("MaxPowerupLevelUsed", new float[] { 1, 1 }) });

        // Same form as EARN_COINS_TOTAL_LEVEL01, but the variable carries the WORLD_3 prefix, so
        // coins counted under WORLD_1 do not feed it.
        Singleton<MissionManager>.Instance.RegisterMission("EARN_COINS_TOTAL_LEVEL02", "EARN_COINS_TOTAL", "WORLD_3",
            new MissionTarget[] { new VarMissionTarget("WORLD_3CoinsEarned_Total", new float[] { 3000, 3000 },
            MissionTargetComparisonType.HIGHER_THAN_OR_EQUAL, true, "{COINS_LEFT}") });

        // IceBricksTurnedGold_MaxInGame is used by this mission and by
        // CHANGE_ICE_BRICKS_INTO_GOLD_LEVEL02, with arrays { 1, 1 } and { 3, 3 }.
        Singleton<MissionManager>.Instance.RegisterMission("CHANGE_ICE_BRICKS_INTO_GOLD_LEVEL01", "WORLD_3",
            new MissionTarget[] { new VarMissionTarget("IceBricksTurnedGold_MaxInGame", new float[] { 1, 1 }) });

        // CoinsEarned is combined with the LOWER_THAN 1 Checkpoints limit, so it only counts as
        // met with no checkpoint reached.
        Singleton<MissionManager>.Instance.RegisterMission("EARN_COINS_IN_GAME_BEFORE_CHECKPOINT", "WORLD_3",
            new MissionTarget[] {
                new VarMissionTarget("CoinsEarned", new float[] { 250, 250 }),
                new VarMissionTarget("Checkpoints", new float[] { 1, 1 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN)
            });

        // Same CoinsEarned variable as the previous mission but with no checkpoint condition.
        Singleton<MissionManager>.Instance.RegisterMission("EARN_COINS_IN_GAME_LEVEL01", "EARN_COINS_IN_GAME", "WORLD_3",
            new MissionTarget[] { new VarMissionTarget("CoinsEarned", new float[] { 500, 500 }) });

        Singleton<MissionManager>.Instance.RegisterMission("REACH_CHECKPOINT_NO_DROP_LEVEL02", "REACH_HEIGHT_NO_DROP", "WORLD_3",
            new MissionTarget[] {
                new VarMissionTarget("Score_MaxInGame", new float[] { 400 }),
                new VarMissionTarget("DroppedBricks", new float[] { 0, 0 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN_OR_EQUAL),
                new VarMissionTarget("DiscaredBricks", new float[] { 0, 0 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN_OR_EQUAL)
            });

        // GOLDEN_MULTIPLIER is read as a plain variable target like the others; the LEVEL02
        // mission later in World 3 raises its array from { 2, 2 } to { 5, 5 }.
        Singleton<MissionManager>.Instance.RegisterMission("BUILD_TOWER_WITH_GOLDEN_BRICKS_LEVEL01", "BUILD_TOWER_WITH_GOLDEN_BRICKS", "WORLD_3",
            new MissionTarget[] { new VarMissionTarget("GOLDEN_MULTIPLIER", new float[] { 2, 2 }) });

        Singleton<MissionManager>.Instance.RegisterMission("REACH_HEIGHT_NO_ROTATE_LEVEL02", "REACH_HEIGHT_NO_ROTATE", "WORLD_3",
            new MissionTarget[] {
                new VarMissionTarget("Score_MaxInGame", new float[] { 300, 300 }),
                new VarMissionTarget("Rotates", new float[] { 0, 0 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN_OR_EQUAL)
            });

        Singleton<MissionManager>.Instance.RegisterMission("REACH_HEIGHT_LEVEL03", "REACH_HEIGHT", "WORLD_3",
            new MissionTarget[] { new VarMissionTarget("Score_MaxInGame", new float[] { 600, 600 }) });

        // From here to the end of World 3, every registration passes
        // showIfOpportunityMissionsAreEnabled: true.
        Singleton<MissionManager>.Instance.RegisterMission("EARN_COINS_IN_GAME_LEVEL04", "EARN_COINS_IN_GAME", "WORLD_3",
            new MissionTarget[] { new VarMissionTarget("CoinsEarned", new float[] { 2000, 2000 }) }, showIfOpportunityMissionsAreEnabled: true);

        Singleton<MissionManager>.Instance.RegisterMission("BUILD_TOWER_WITH_GOLDEN_BRICKS_LEVEL02", "BUILD_TOWER_WITH_GOLDEN_BRICKS", "WORLD_3",
            new MissionTarget[] { new VarMissionTarget("GOLDEN_MULTIPLIER", new float[] { 5, 5 }) }, showIfOpportunityMissionsAreEnabled: true);
        
        Singleton<MissionManager>.Instance.RegisterMission("CHANGE_ICE_BRICKS_INTO_GOLD_LEVEL02", "WORLD_3",
            new MissionTarget[] { new VarMissionTarget("IceBricksTurnedGold_MaxInGame", new float[] { 3, 3 }) }, showIfOpportunityMissionsAreEnabled: true);

        // BrickWorth_MaxInGame is used only by this mission in this file.
        Singleton<MissionManager>.Instance.RegisterMission("EARN_COINS_WITH_A_SINGLE_BRICK_LVL01", "WORLD_3",
            new MissionTarget[] { new VarMissionTarget("BrickWorth_MaxInGame", new float[] { 200, 200 }) } ,
            showIfOpportunityMissionsAreEnabled: true);

        Singleton<MissionManager>.Instance.RegisterMission("REACH_HEIGHT_LEVEL07", "REACH_HEIGHT", "WORLD_3",
            new MissionTarget[] { new VarMissionTarget("Score_MaxInGame", new float[] { 1800, 1800 }) }, showIfOpportunityMissionsAreEnabled: true);



        // World 4
        Singleton<MissionManager>.Instance.RegisterMission("BUILD_WITH_BRICKS_LEVEL02", "BUILD_TOWER_WITH_BRICKS", "WORLD_4",
            new MissionTarget[] { new VarMissionTarget("BricksInTower_MaxInGame", new float[] { 75, 75 }) });

        // The cumulative Score variable for World 4 pairs with the "{METERS_LEFT}" token; World 5
        // repeats the form with WORLD_5Score_Total and 4000.
        Singleton<MissionManager>.Instance.RegisterMission("BUILD_DISTANCE_TOTAL_LEVEL02", "BUILD_DISTANCE_TOTAL", "WORLD_4",
            new MissionTarget[] { new VarMissionTarget("WORLD_4Score_Total", new float[] { 3000, 3000 },
            MissionTargetComparisonType.HIGHER_THAN_OR_EQUAL, true, "{METERS_LEFT}") });

        // Passes null where the other cumulative targets pass a brace-wrapped token.
        Singleton<MissionManager>.Instance.RegisterMission("SHARE_A_TOWER", "WORLD_4",
            new MissionTarget[] { new VarMissionTarget("WORLD_4TowersShared_Total", new float[] { 1, 1 },
            MissionTargetComparisonType.HIGHER_THAN_OR_EQUAL, true, null) });

        // ManaUsed held to at most 0 makes this a score target with no mana spent.
        Singleton<MissionManager>.Instance.RegisterMission("REACH_HEIGHT_NO_MAGIC_LEVEL01", "REACH_HEIGHT_NO_MAGIC", "WORLD_4",
            new MissionTarget[] {
                new VarMissionTarget("Score_MaxInGame", new float[] { 350, 350 }),
                new VarMissionTarget("ManaUsed", new float[] { 0, 0 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN_OR_EQUAL) });

        Singleton<MissionManager>.Instance.RegisterMission("REACH_CHECKPOINT_LEVEL03", "REACH_CHECKPOINT", "WORLD_4",
            new MissionTarget[] { new VarMissionTarget("Checkpoints", new float[] { 4, 4 }) });

        // UpgradableMiniBase_Count is a per-game counter; USE_MINI_BASES_IN_1_GAME_LEVEL02 reuses
        // it with { 5, 5 }.
        Singleton<MissionManager>.Instance.RegisterMission("USE_MINI_BASES_IN_1_GAME_LEVEL01", "USE_MINI_BASES_IN_1_GAME", "WORLD_4",
            new MissionTarget[] { new VarMissionTarget("UpgradableMiniBase_Count", new float[] { 2, 2 }) });

        Singleton<MissionManager>.Instance.RegisterMission("EARN_COINS_IN_GAME_LEVEL02", "EARN_COINS_IN_GAME", "WORLD_4",
            new MissionTarget[] { new VarMissionTarget("CoinsEarned", new float[] { 750, 750 }) });

        // Unlike the World 2 SURVIVE_ENEMIES missions, this one passes the extra second string
        // before the world name.
        Singleton<MissionManager>.Instance.RegisterMission("SURVIVE_ENEMIES_LEVEL02", "SURVIVE_ENEMIES", "WORLD_4",
            new MissionTarget[] { new VarMissionTarget("Enemy_End", new float[] { 4, 4 }) });

        Singleton<MissionManager>.Instance.RegisterMission("REACH_HEIGHT_LEVEL04", "REACH_HEIGHT", "WORLD_4",
            new MissionTarget[] { new VarMissionTarget("Score_MaxInGame", new float[] { 750, 750 }) });

        // From here to the end of World 4, every registration passes
        // showIfOpportunityMissionsAreEnabled: true.
        Singleton<MissionManager>.Instance.RegisterMission("USE_MINI_BASES_IN_1_GAME_LEVEL02", "USE_MINI_BASES_IN_1_GAME", "WORLD_4",
            new MissionTarget[] { new VarMissionTarget("UpgradableMiniBase_Count", new float[] { 5, 5 }) }, showIfOpportunityMissionsAreEnabled: true);

        // Same limit of fewer than 1 checkpoint as the other BEFORE_CHKPNT missions, with a
        // 22-brick target.
        Singleton<MissionManager>.Instance.RegisterMission("BUILD_WITH_BRICK_BEFORE_CHKPNT_NO_MANA_LVL01", "BUILD_TOWER_WITH_BRICK_BEFORE_CHECKPOINT", "WORLD_4",
            new MissionTarget[] {
                new VarMissionTarget("BricksInTower_MaxInGame", new float[] { 22, 22 }),
                new VarMissionTarget("Checkpoints", new float[] { 1, 1 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN)
            }, showIfOpportunityMissionsAreEnabled: true);

        // The only target in this file built from a single constructor argument, with no variable
        // name, array or comparison type passed.
        Singleton<MissionManager>.Instance.RegisterMission("TWO_BIRDS_ONE_STONE", "WORLD_4",
            new MissionTarget[] { new BridsWithOneBrickMissionTarget(2) }, showIfOpportunityMissionsAreEnabled: true);

        // Six checkpoints with the same two zero-limit brick conditions as
        // REACH_CHECKPOINT_NO_DROP_LEVEL01.
        Singleton<MissionManager>.Instance.RegisterMission("REACH_CHECKPOINT_NO_DROP_LEVEL05", "REACH_CHECKPOINT_NO_DROP", "WORLD_4",
            new MissionTarget[] {
                new VarMissionTarget("Checkpoints", new float[] { 6, 6 }),
                new VarMissionTarget("DroppedBricks", new float[] { 0, 0 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN_OR_EQUAL),
                new VarMissionTarget("DiscaredBricks", new float[] { 0, 0 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN_OR_EQUAL)
            }, showIfOpportunityMissionsAreEnabled: true);

        // 2200 sits between World 3's 1800 and World 5's 2500 REACH_HEIGHT thresholds.
        Singleton<MissionManager>.Instance.RegisterMission("REACH_HEIGHT_LEVEL08", "REACH_HEIGHT", "WORLD_4",
            new MissionTarget[] { new VarMissionTarget("Score_MaxInGame", new float[] { 2200, 2200 }) }, showIfOpportunityMissionsAreEnabled: true);



        // World 5
        Singleton<MissionManager>.Instance.RegisterMission("USE_SPELLS_IN_GAME_LEVEL02", "WORLD_5",
            targets, treasureChestReward:4);

        // Here the Checkpoints limit is LOWER_THAN 2, so counts of 0 and 1 both pass and 2 fails,
        // unlike the LOWER_THAN 1 limits in earlier worlds.
        Singleton<MissionManager>.Instance.RegisterMission("BUILD_WITH_BRICK_BEFORE_CHKPNT_LVL03", "BUILD_TOWER_WITH_BRICK_BEFORE_CHECKPOINT", "WORLD_5",
            new MissionTarget[] {
                new VarMissionTarget("BricksInTower_MaxInGame", new float[] { 50, 50 }),
                new VarMissionTarget("Checkpoints", new float[] { 2, 2 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN)
            });

        Singleton<MissionManager>.Instance.RegisterMission("BUILD_DISTANCE_TOTAL_LEVEL03", "BUILD_DISTANCE_TOTAL", "WORLD_5",
            new MissionTarget[] { new VarMissionTarget("WORLD_5Score_Total", new float[] { 4000, 4000 },
            MissionTargetComparisonType.HIGHER_THAN_OR_EQUAL, true, "{METERS_LEFT}") });

        // UpgradableLongBricks_Count is used only by this mission in this file.
        Singleton<MissionManager>.Instance.RegisterMission("USE_SHAPE_SHIFTER_IN_1_GAME", "WORLD_5",
            new MissionTarget[] { new VarMissionTarget("UpgradableLongBricks_Count", new float[] { 2, 2 }) });

        Singleton<MissionManager>.Instance.RegisterMission("REACH_CHECKPOINT_LEVEL04", "REACH_CHECKPOINT", "WORLD_5",
             new MissionTarget[] { new VarMissionTarget("Checkpoints", new float[] { 5, 5 }) });

        Singleton<MissionManager>.Instance.RegisterMission("REACH_HEIGHT_NO_ROTATE_LEVEL03", "REACH_HEIGHT_NO_ROTATE", "WORLD_5",
            new MissionTarget[] {
                new VarMissionTarget("Score_MaxInGame", new float[] { 450, 450 }),
                new VarMissionTarget("Rotates", new float[] { 0, 0 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN_OR_EQUAL)
            });

        // ObstaclesHit is used only by this mission in this file.
        Singleton<MissionManager>.Instance.RegisterMission("HIT_OBSTCALE_ON_SINGLE_TOWER", "WORLD_5",
            new MissionTarget[] { new VarMissionTarget("ObstaclesHit", new float[] { 3, 3 }) });

        Singleton<MissionManager>.Instance.RegisterMission("REACH_HEIGHT_NO_MAGIC_LEVEL03", "REACH_HEIGHT_NO_MAGIC", "WORLD_5",
            new MissionTarget[] {
                new VarMissionTarget("Score_MaxInGame", new float[] { 500, 500 }),
                new VarMissionTarget("ManaUsed", new float[] { 0, 0 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN_OR_EQUAL)
            });

        // Same three-target shape as the World 3 REACH_HEIGHT_NO_DROP mission, with a 550 score
        // target.
        Singleton<MissionManager>.Instance.RegisterMission("REACH_CHECKPOINT_NO_DROP_LEVEL03", "REACH_HEIGHT_NO_DROP", "WORLD_5",
            new MissionTarget[] {
                new VarMissionTarget("Score_MaxInGame", new float[] { 550, 550 }),
                new VarMissionTarget("DroppedBricks", new float[] { 0, 0 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN_OR_EQUAL),
                new VarMissionTarget("DiscaredBricks", new float[] { 0, 0 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN_OR_EQUAL)
            });

        Singleton<MissionManager>.Instance.RegisterMission("REACH_HEIGHT_LEVEL05", "REACH_HEIGHT", "WORLD_5",
            new MissionTarget[] { new VarMissionTarget("Score_MaxInGame", new float[] { 1000, 1000 }) });

        // From here to the end of World 5, every registration passes
        // showIfOpportunityMissionsAreEnabled: true.
        Singleton<MissionManager>.Instance.RegisterMission("BUILD_WITH_BRICKS_NO_MANA_LEVEL01", "WORLD_5",
            new MissionTarget[] {
                new VarMissionTarget("BricksInTower_MaxInGame", new float[] { 125, 125 }),
                new VarMissionTarget("ManaUsed", new float[] { 0, 0 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN_OR_EQUAL)
            }, showIfOpportunityMissionsAreEnabled: true);

        Singleton<MissionManager>.Instance.RegisterMission("SURVIVE_ENEMIES_LEVEL04", "SURVIVE_ENEMIES", "WORLD_5",
            new MissionTarget[] { new VarMissionTarget("Enemy_End", new float[] { 10, 10 }) }, showIfOpportunityMissionsAreEnabled: true);

        // Eight checkpoints with ManaUsed held to at most 0.
        Singleton<MissionManager>.Instance.RegisterMission("REACH_CHECKPOINT_NO_MANA_LEVEL01", "WORLD_5",
            new MissionTarget[] {
                new VarMissionTarget("Checkpoints", new float[] { 8, 8 }),
                new VarMissionTarget("ManaUsed", new float[] { 0, 0 }, missionTargetComparisonType: MissionTargetComparisonType.LOWER_THAN_OR_EQUAL)
            }, showIfOpportunityMissionsAreEnabled: true);

        // LargeBricksInTower_MaxInGame is used only by this mission in this file.
        Singleton<MissionManager>.Instance.RegisterMission("BUILD_TOWER_WITH_LARGE_BRICKS_LEVEL02", "WORLD_5",
            new MissionTarget[] { new VarMissionTarget("LargeBricksInTower_MaxInGame", new float[] { 9, 9 }) }, showIfOpportunityMissionsAreEnabled: true);

        // The last registration and the largest Score_MaxInGame threshold in the file.
        Singleton<MissionManager>.Instance.RegisterMission("REACH_HEIGHT_LEVEL09", "REACH_HEIGHT", "WORLD_5",
            new MissionTarget[] { new VarMissionTarget("Score_MaxInGame", new float[] { 2500, 2500 }) }, showIfOpportunityMissionsAreEnabled: true);
    }
}
