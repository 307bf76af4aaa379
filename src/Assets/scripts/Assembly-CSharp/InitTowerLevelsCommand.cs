/*
 * Adds seven TowerLevel entries to TowerLevelManager in order, LEVEL_1 through LEVEL_6 and then
 * LEVEL_LOOP.
 */
using UnityEngine;

public class InitTowerLevelsCommand : AbstractCommand
{
    public InitTowerLevelsCommand()
        : base()
    {
    }

    public override void Execute()
    {
        TowerLevelManager.Instance.AddTowerLevel(new TowerLevel("LEVEL_1", 15, 50, 0));
        TowerLevelManager.Instance.AddTowerLevel(new TowerLevel("LEVEL_2", 30, 75, 0));
        TowerLevelManager.Instance.AddTowerLevel(new TowerLevel("LEVEL_3", 47, 100, 0));
        TowerLevelManager.Instance.AddTowerLevel(new TowerLevel("LEVEL_4", 66, 125, 0));
        TowerLevelManager.Instance.AddTowerLevel(new TowerLevel("LEVEL_5", 87, 150, 0));
        TowerLevelManager.Instance.AddTowerLevel(new TowerLevel("LEVEL_6", 110, 175, 0));
        // LEVEL_LOOP is the only entry with a non-zero third argument (40). Its first two values,
        // 146 and 250, continue the rising sequences of the levels above.
        TowerLevelManager.Instance.AddTowerLevel(new TowerLevel("LEVEL_LOOP", 146, 250, 40));
    }
}
