/*
 * Declares the statistics tracked by StatisticsManager, which come in three kinds. Continuous
 * variables are registered by name alone, count variables are each bound to one event, and
 * count-data variables let many names share one event such as POWERUP_USED, INGAME_EVENT_STARTED
 * or MENU_OPENED. Many count-data names repeat keys from other files, such as the Upgradable save
 * variables and the enemy event names given to EnemyBlockerStaff, so a rename there must be copied
 * here. The final call links Height to Score and is placed after both are registered.
 */
using UnityEngine;

public class InitStatisticsCommand : AbstractCommand
{
    public InitStatisticsCommand()
        : base()
    {
    }

    public override void Execute()
    {
        // Only Height, Score and CoinsEarned pass true as the second argument; the other
        // continuous variables rely on the default.
        StatisticsManager.Instance.RegisterContinousVar("Height", true);
        StatisticsManager.Instance.RegisterContinousVar("Score", true);
        StatisticsManager.Instance.RegisterContinousVar("BricksInTower");
        StatisticsManager.Instance.RegisterContinousVar("TinyBricksInTower");
        StatisticsManager.Instance.RegisterContinousVar("LargeBricksInTower");
        StatisticsManager.Instance.RegisterContinousVar("GoldenBricksInTower");
        StatisticsManager.Instance.RegisterContinousVar("TinyBricksPlaced");
        StatisticsManager.Instance.RegisterContinousVar("LargeBricksPlaced");
        StatisticsManager.Instance.RegisterContinousVar("GoldenBricksPlaced");
        StatisticsManager.Instance.RegisterContinousVar("Streak");
        StatisticsManager.Instance.RegisterContinousVar("Checkpoints");
        StatisticsManager.Instance.RegisterContinousVar("CoinsEarned", true);
		StatisticsManager.Instance.RegisterContinousVar("TowerLevel");
        StatisticsManager.Instance.RegisterContinousVar("TimePlayed");
        StatisticsManager.Instance.RegisterContinousVar("ManaUsed");
        StatisticsManager.Instance.RegisterContinousVar("UndoUsed");
        StatisticsManager.Instance.RegisterContinousVar("BrickWorth");
        StatisticsManager.Instance.RegisterContinousVar("IceBricksTurnedGold");
        // Each count variable ties one counter name to a single event value from GameEvent,
        // MissionEvent or MenuEvent. The name is only the key, so DiscaredBricks must be spelled
        // exactly as it is written here wherever it is read.
        StatisticsManager.Instance.RegisterCountVar("Rotates", GameEvent.ROTATE);
        StatisticsManager.Instance.RegisterCountVar("DroppedBricks", GameEvent.BRICK_DROPPED);
        StatisticsManager.Instance.RegisterCountVar("DiscaredBricks", GameEvent.BRICK_DISCARDED);
        StatisticsManager.Instance.RegisterCountVar("SpawnedBricks", GameEvent.BRICK_SPAWNED);
        // GamesPlayed is keyed to ROOF_PLACED and is the only entry that passes two extra true
        // flags; TowersShared passes one.
        StatisticsManager.Instance.RegisterCountVar("GamesPlayed", GameEvent.ROOF_PLACED, true, true);
        StatisticsManager.Instance.RegisterCountVar("MissionsCompleted", MissionEvent.COMPLETED);
        StatisticsManager.Instance.RegisterCountVar("PowerupsAcquired", GameEvent.POWERUP_ACQUIRED);
        StatisticsManager.Instance.RegisterCountVar("PowerupsUpgraded", GameEvent.POWERUP_UPGRADED);
        StatisticsManager.Instance.RegisterCountVar("PowerupsUpgradedToMax", GameEvent.POWERUP_UPGRADED_TO_MAX);
        StatisticsManager.Instance.RegisterCountVar("TowersShared", MenuEvent.SHARE_TOWER, true);
        StatisticsManager.Instance.RegisterCountVar("ObstaclesHit", GameEvent.OBSTACLE_HIT);
        // These seven names share POWERUP_USED, and only UpgradableStabilize passes the extra true
        // flag. The first four match the Upgradable save variables, and the last three are the
        // INSTANT_EXTRA names.
        StatisticsManager.Instance.RegisterCountDataVar("UpgradableMiniBase", GameEvent.POWERUP_USED);
        StatisticsManager.Instance.RegisterCountDataVar("UpgradableLongBricks", GameEvent.POWERUP_USED);
        StatisticsManager.Instance.RegisterCountDataVar("UpgradableStabilize", GameEvent.POWERUP_USED, true);
        StatisticsManager.Instance.RegisterCountDataVar("UpgradableGoldenBricks", GameEvent.POWERUP_USED);
        StatisticsManager.Instance.RegisterCountDataVar("INSTANT_EXTRA_COINS", GameEvent.POWERUP_USED);
        StatisticsManager.Instance.RegisterCountDataVar("INSTANT_EXTRA_MANA", GameEvent.POWERUP_USED);
        StatisticsManager.Instance.RegisterCountDataVar("INSTANT_EXTRA_HEALTH", GameEvent.POWERUP_USED);
        // The five names sharing INGAME_EVENT_STARTED are the same strings the regular
        // EnemyBlockerStaff entries pass as blocked events.
        StatisticsManager.Instance.RegisterCountDataVar("EnemyIce", GameEvent.INGAME_EVENT_STARTED);
        StatisticsManager.Instance.RegisterCountDataVar("EnemyInvisible", GameEvent.INGAME_EVENT_STARTED);
        StatisticsManager.Instance.RegisterCountDataVar("EnemyLarge", GameEvent.INGAME_EVENT_STARTED);
        StatisticsManager.Instance.RegisterCountDataVar("EnemyObstacle", GameEvent.INGAME_EVENT_STARTED);
        StatisticsManager.Instance.RegisterCountDataVar("EnemySpeedUp", GameEvent.INGAME_EVENT_STARTED);

        // Enemy_End is a plain count variable on INGAME_EVENT_ENDED, registered next to the
        // per-enemy _End data counters that listen to the same event.
        StatisticsManager.Instance.RegisterCountVar("Enemy_End", GameEvent.INGAME_EVENT_ENDED);
        StatisticsManager.Instance.RegisterCountDataVar("EnemyIce_End", GameEvent.INGAME_EVENT_ENDED);
        StatisticsManager.Instance.RegisterCountDataVar("EnemyInvisible_End", GameEvent.INGAME_EVENT_ENDED);
        StatisticsManager.Instance.RegisterCountDataVar("EnemyLarge_End", GameEvent.INGAME_EVENT_ENDED);
        StatisticsManager.Instance.RegisterCountDataVar("EnemyObstacle_End", GameEvent.INGAME_EVENT_ENDED);
        StatisticsManager.Instance.RegisterCountDataVar("EnemySpeedUp_End", GameEvent.INGAME_EVENT_ENDED);

        // All eleven menu counters share MENU_OPENED and differ only by name.
        StatisticsManager.Instance.RegisterCountDataVar("Main", MenuEvent.MENU_OPENED);
        StatisticsManager.Instance.RegisterCountDataVar("Magic", MenuEvent.MENU_OPENED);
        StatisticsManager.Instance.RegisterCountDataVar("Houses", MenuEvent.MENU_OPENED);
        StatisticsManager.Instance.RegisterCountDataVar("Outfits", MenuEvent.MENU_OPENED);
        StatisticsManager.Instance.RegisterCountDataVar("Wands", MenuEvent.MENU_OPENED);
        StatisticsManager.Instance.RegisterCountDataVar("CoinsMenu", MenuEvent.MENU_OPENED);
        StatisticsManager.Instance.RegisterCountDataVar("InsufficientCoins", MenuEvent.MENU_OPENED);
        StatisticsManager.Instance.RegisterCountDataVar("Missions", MenuEvent.MENU_OPENED);
        StatisticsManager.Instance.RegisterCountDataVar("Stats", MenuEvent.MENU_OPENED);
        StatisticsManager.Instance.RegisterCountDataVar("Gamecenter", MenuEvent.MENU_OPENED);
        StatisticsManager.Instance.RegisterCountDataVar("DranoTro", MenuEvent.MENU_OPENED);

        // heightToScoreFactor is read from SettingsManager once, when this command runs, and
        // passed as the multiplier between the two variables registered at the top.
        StatisticsManager.Instance.RegisterVarMultiplier("Height", "Score", SettingsManager.Instance.heightToScoreFactor);
    }
}
