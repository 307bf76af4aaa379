/*
 * Registers the tutorials with TutorialsManager, each as a subclass instance with an id and a list
 * of objective targets over save variables. Every objective list checks that the tutorial's own
 * bool flag is false. The later WORLD_1 tutorials also require the previous tutorial's flag to be
 * true, so controls, mana and missions run in that order. World-specific tutorials also require
 * their world to be selected and unlocked, and four of them pass a second list of int VarTargets.
 */
using UnityEngine;
using System.Collections.Generic;

public class InitTutorialsCommand : AbstractCommand
{
    public InitTutorialsCommand()
        : base()
    {
    }

    public override void Execute()
    {
        // The returning-user tutorial has one objective, its own RETURNING_USER flag being false,
        // and no world condition.
        TutorialsManager.Instance.RegisterTutorial(new ReturningUserTutorial("RETURNING_USER", 
            new List<ObjectiveTarget>{new ObjectiveBoolVarTarget("RETURNING_USER", false)}));
		TutorialsManager.Instance.RegisterTutorial(new ControlsTutorial("TUTORIAL_CONTROLS", 
            new List<ObjectiveTarget>{new ObjectiveStringVarTarget("SelectedWorld", "WORLD_1"), new ObjectiveBoolVarTarget("TUTORIAL_CONTROLS", false)}));
        // Requires TUTORIAL_CONTROLS to be true and its own flag to be false, so it follows the
        // controls tutorial in WORLD_1. The missions tutorial below chains off TUTORIAL_MANA the
        // same way.
        TutorialsManager.Instance.RegisterTutorial(new ManaTutorial("TUTORIAL_MANA", 
            new List<ObjectiveTarget>{new ObjectiveStringVarTarget("SelectedWorld", "WORLD_1"), 
                new ObjectiveBoolVarTarget("TUTORIAL_CONTROLS", true), new ObjectiveBoolVarTarget("TUTORIAL_MANA", false)}));
        TutorialsManager.Instance.RegisterTutorial(new MissionsTutorial("TUTORIAL_MISSIONS", 
            new List<ObjectiveTarget>{new ObjectiveStringVarTarget("SelectedWorld", "WORLD_1"), 
                new ObjectiveBoolVarTarget("TUTORIAL_MANA", true), new ObjectiveBoolVarTarget("TUTORIAL_MISSIONS", false)}));
        // From WORLD_2 to WORLD_5, the second list pairs each tutorial with one Upgradable save
        // variable at 0, in this order: UpgradableStabilize, UpgradableGoldenBricks,
        // UpgradableMiniBase, UpgradableLongBricks.
        TutorialsManager.Instance.RegisterTutorial(new PetrifyMagicTutorial("TUTORIAL_PETRIFY_MAGIC", 
            new List<ObjectiveTarget>{new ObjectiveStringVarTarget("SelectedWorld", "WORLD_2"), new ObjectiveWorldUnlocked("WORLD_2"),
                new ObjectiveBoolVarTarget("TUTORIAL_PETRIFY_MAGIC", false)}, new List<VarTarget>{new VarTarget<int>("UpgradableStabilize", 0)}));
        TutorialsManager.Instance.RegisterTutorial(new GoldenMagicTutorial("TUTORIAL_GOLDEN_MAGIC", 
            new List<ObjectiveTarget>{new ObjectiveStringVarTarget("SelectedWorld", "WORLD_3"), new ObjectiveWorldUnlocked("WORLD_3"),
                new ObjectiveBoolVarTarget("TUTORIAL_GOLDEN_MAGIC", false)}, new List<VarTarget>{new VarTarget<int>("UpgradableGoldenBricks", 0)}));
        TutorialsManager.Instance.RegisterTutorial(new TowerPieceMagicTutorial("TUTORIAL_TOWER_PIECE_MAGIC", 
            new List<ObjectiveTarget>{new ObjectiveStringVarTarget("SelectedWorld", "WORLD_4"), new ObjectiveWorldUnlocked("WORLD_4"),
                new ObjectiveBoolVarTarget("TUTORIAL_TOWER_PIECE_MAGIC", false)}, new List<VarTarget>{new VarTarget<int>("UpgradableMiniBase", 0)}));
        TutorialsManager.Instance.RegisterTutorial(new ShapeShifterMagicTutorial("TUTORIAL_SHAPE_SHIFTER_MAGIC", 
            new List<ObjectiveTarget>{new ObjectiveStringVarTarget("SelectedWorld", "WORLD_5"), new ObjectiveWorldUnlocked("WORLD_5"),
                new ObjectiveBoolVarTarget("TUTORIAL_SHAPE_SHIFTER_MAGIC", false)}, new List<VarTarget>{new VarTarget<int>("UpgradableLongBricks", 0)}));
        // The WORLD_6 tutorial has the same world and flag checks as the ones above but no second
        // list.
        TutorialsManager.Instance.RegisterTutorial(new EndlessTutorial("TUTORIAL_ENDLESS", 
            new List<ObjectiveTarget>{new ObjectiveStringVarTarget("SelectedWorld", "WORLD_6"), new ObjectiveWorldUnlocked("WORLD_6"),
                new ObjectiveBoolVarTarget("TUTORIAL_ENDLESS", false)}));
        // Requires each of WORLD_1 to WORLD_5 to be at least 2 under GREATER_THAN_OR_EQUAL.
        // WORLD_6 is not checked, and unlike the others this tutorial has no flag of its own in
        // its list.
        TutorialsManager.Instance.RegisterTutorial(new GameCompletedTutorial("TUTORIAL_GAME_COMPLETED", 
            new List<ObjectiveTarget>() { new ObjectiveVarTarget("WORLD_1", 2, ComparisonType.GREATER_THAN_OR_EQUAL), 
                new ObjectiveVarTarget("WORLD_2", 2, ComparisonType.GREATER_THAN_OR_EQUAL),
                new ObjectiveVarTarget("WORLD_3", 2, ComparisonType.GREATER_THAN_OR_EQUAL), 
                new ObjectiveVarTarget("WORLD_4", 2, ComparisonType.GREATER_THAN_OR_EQUAL), 
                new ObjectiveVarTarget("WORLD_5", 2, ComparisonType.GREATER_THAN_OR_EQUAL)}));
    }
}
