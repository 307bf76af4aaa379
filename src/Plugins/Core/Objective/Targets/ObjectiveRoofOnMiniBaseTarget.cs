/// <summary>
/// After Initialize, listens for ROOF_PLACED and completes when the placed roof brick collides with
/// any object whose GameObject name contains "MiniBase". The check stops at the first match, and a
/// miss does not fail the target.
/// </summary>
public class ObjectiveRoofOnMiniBaseTarget : ObjectiveTarget
{
	public ObjectiveRoofOnMiniBaseTarget(string replaceTextIn = null) : base(replaceTextIn)
	{
	}

	override public void Initialize(Objective parentObjectiveIn)
	{
		base.Initialize(parentObjectiveIn);

		EventManager.Instance.AddEventListener(GameEvent.ROOF_PLACED, _HandleRoofPlaced);
	}

	private void _HandleRoofPlaced(BaseEvent evt)
	{
		Brick roofBrick = (Brick)evt.data;
		foreach(BrickCollider collider in roofBrick.collisionController.collidingObjects.Values)
		{
			if(collider.gameObject.name.Contains("MiniBase"))
			{
				_TargetCompleted();
				break;
			}
		}
	}
}
