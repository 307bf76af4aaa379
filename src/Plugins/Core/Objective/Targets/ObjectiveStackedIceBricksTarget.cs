/*
 * Checks whether a newly placed ICE brick joins a connected stack of ICE bricks of at least the
 * target size. It does a depth-first walk through colliding bricks. Reaching the size completes
 * the target and stops listening; a smaller stack fails it.
 */
using System.Collections;
using System.Collections.Generic;

public class ObjectiveStackedIceBricksTarget : ObjectiveTarget
{
	private int _targetStackSize;

	private ArrayList _visitedIceBricks;

	public ObjectiveStackedIceBricksTarget(int targetStackSizeIn, string replaceTextIn = null) : base(replaceTextIn)
	{
		_targetStackSize = targetStackSizeIn;
	}

	public override void Initialize(Objective parentObjectiveIn)
	{
		base.Initialize(parentObjectiveIn);
		
		EventManager.Instance.AddEventListener(GameEvent.BRICK_PLACED, _HandleBrickPlaced);
	}

	private void _FindCollidingIceBricks(Brick brick)
	{
		// Stops the walk early once enough bricks are found. With a target of 3, finding 3 ends
		// the search even if more ice bricks touch.
		if(_visitedIceBricks.Count >= _targetStackSize) {return;}

		Dictionary<UnityEngine.Collider, Brick> collidingBricks = brick.collisionController.collidingBricks;
		foreach(Brick collidingBrick in collidingBricks.Values)
		{
			// The visited check stops bricks that touch each other from being walked twice or in a
			// loop.
			if(collidingBrick.stateMachine.state == "ICE" && !_visitedIceBricks.Contains(collidingBrick))
			{
				_visitedIceBricks.Add(collidingBrick);
				_FindCollidingIceBricks(collidingBrick);
			}
		}
	}

	private void _HandleBrickPlaced(BaseEvent evt)
	{
		Brick placedBrick = (Brick)evt.data;

		// Placing a non-ICE brick neither completes nor fails the target.
		if(placedBrick.state == "ICE")
		{
			// A fresh list for each placement means every ice placement is judged on its own
			// connected group only.
			_visitedIceBricks = new ArrayList();

			_visitedIceBricks.Add(placedBrick);
			_FindCollidingIceBricks(placedBrick);

			if(_visitedIceBricks.Count >= _targetStackSize)
			{
				_TargetCompleted();
				EventManager.Instance.RemoveEventListener(GameEvent.BRICK_PLACED, _HandleBrickPlaced);
			}
			else
			{
				_TargetFailed();
			}
		}
	}
}
