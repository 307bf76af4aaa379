/*
 * Lifts the controlled brick to a height above the tower that depends on the level, then builds a
 * mini base beside the tower and hands the brick back. Executed fires as soon as the lift begins.
 * Completed fires later from _HandleMiniBasePositioned, after the brick has moved and the base
 * creator reports that the base is positioned.
 */
using UnityEngine;

public class MiniBasePowerUp : PowerUp
{
    /// <summary>
    /// Lift offsets above the Height variable for levels 0 to 3; for example, level 2 with Height
    /// 20 targets y = 36.
    /// </summary>
    private float _CURRENT_BRICK_LIFT_OFFSET_LEVEL_1 = 9;
    private float _CURRENT_BRICK_LIFT_OFFSET_LEVEL_2 = 13f;
    private float _CURRENT_BRICK_LIFT_OFFSET_LEVEL_3 = 16f;
    private float _CURRENT_BRICK_LIFT_OFFSET_LEVEL_4 = 25f;
	
	public MiniBasePowerUp() : base("UpgradableMiniBase") {
	}
	
	protected override bool _Execute() {
	
		// Require a brick to exist
		if (Singleton<BrickManager>.Instance.currentBrick == null) {
			return false;
		}
		
		// Ensure that the brick does not have gravity
		Singleton<BrickManager>.Instance.currentBrick.GetComponent<Brick>().floating = true;
		
		// Lift the brick
		Vector3 nextPosition = Singleton<BrickManager>.Instance.currentBrick.transform.position;
		
		// Levels outside 0 to 3 keep the current y as the target, so the brick does not move and
		// the base is built at once.
		if (level == 0)
		{
		    nextPosition.y = Singleton<VarManager>.Instance.GetVar<float>("Height") + _CURRENT_BRICK_LIFT_OFFSET_LEVEL_1;
		}
		
        if (level == 1)
        {
            nextPosition.y = Singleton<VarManager>.Instance.GetVar<float>("Height") + _CURRENT_BRICK_LIFT_OFFSET_LEVEL_2;
        }

        if (level == 2)
        {
            nextPosition.y = Singleton<VarManager>.Instance.GetVar<float>("Height") + _CURRENT_BRICK_LIFT_OFFSET_LEVEL_3;
        }

        if (level == 3)
        {
            nextPosition.y = Singleton<VarManager>.Instance.GetVar<float>("Height") + _CURRENT_BRICK_LIFT_OFFSET_LEVEL_4;
        }
		
		// Only an upward move is animated; a brick already at or above the target skips straight
		// to building the base.
		if (Singleton<BrickManager>.Instance.currentBrick.transform.position.y < nextPosition.y) {
			Singleton<BrickManager>.Instance.currentBrick.GetComponent<Brick>().MoveCompleted += _HandleCurrentBrickLifted;
			Singleton<BrickManager>.Instance.currentBrick.GetComponent<Brick>().MoveToPostion(nextPosition);
		} else {
			_CreateMiniBase();
		}
		
		_OnPowerUpExecuted();
		
		return true;
	}
	
	private void _HandleCurrentBrickLifted(Brick brick) {
		
		brick.MoveCompleted -= _HandleCurrentBrickLifted;

		_CreateMiniBase();
	}
	
	private void _CreateMiniBase() {
        Singleton<EventManager>.Instance.DispatchEvent(new PowerUpEvent(PowerUpEvent.MINIBASE_SPAWNED, null));

        // Levels 0 to 2 place the base synchronously, so positioning is handled immediately; level
        // 3 uses the growing creator and waits for its OnMinibasePositioned callback.
        if (level < 3)
        {
            StandardMiniBaseCreator creator = new StandardMiniBaseCreator();

            creator.Init(level);
            
            _HandleMiniBasePositioned();
        }
        else
        {
            GrowingMiniBaseCreator creator = new GrowingMiniBaseCreator();
            creator.OnMinibasePositioned += _HandleMiniBasePositioned;
            creator.Init(level);
        }

    }

	private void _HandleMiniBasePositioned() {
		
		// Completed fires before the state check, so it is reported even when the game has left
		// INTRO or GAME.
		_OnPowerUpCompleted();
		
		if (Singleton<StateManager>.Instance.state != "INTRO" && Singleton<StateManager>.Instance.state != "GAME") {
			return;
		}
		
		// With no controlled brick, spawning resumes unless an intro tutorial has brick spawning
		// disabled; with a brick, it is released from floating only when no tutorial is active.
		if (Singleton<BrickManager>.Instance.currentBrick == null) {
            if (Singleton<StateManager>.Instance.state == "INTRO" && Singleton<TutorialsManager>.Instance.hasActiveTutorial && !Singleton<TutorialsManager>.Instance.currentTutorial.brickSpawnEnabled)
            {
                return;
            }
            else
            {
			    Singleton<BrickManager>.Instance.ResumeSpawn();
            }
		} else if (!Singleton<TutorialsManager>.Instance.hasActiveTutorial) { // A tutorial will take care of this if there is one
			Singleton<BrickManager>.Instance.currentBrick.GetComponent<Brick>().floating = false;
		}
	}
}
