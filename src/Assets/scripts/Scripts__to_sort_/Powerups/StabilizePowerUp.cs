/*
 * Turns the controlled brick into a stabilized brick whose neighbour reach grows with the power-up
 * level, completing at once.
 */
using UnityEngine;

public class StabilizePowerUp : PowerUp
{
    /// <summary>
    /// STABILIZE_SELF defaults to 0; levels 0, 1, 2 and 3 map to 0, 1, 2 and int.MaxValue
    /// neighbours, and any other level maps to 0.
    /// </summary>
    static int STABILIZE_SELF;

    static int STABILIZE_NEIGHBOUR = 1;
    static int STABILIZE_NEIGHBOURS = 2;
    static int STABILIZE_ALL = 3;

	public StabilizePowerUp() : base("UpgradableStabilize") {
	}
	
	protected override bool _Execute() {
		if (Singleton<BrickManager>.Instance.currentBrick == null) return false;
		
		int _neighbours = 0;
		
		if(level == STABILIZE_SELF) 
		    _neighbours = 0;
		
		if(level == STABILIZE_NEIGHBOUR) 
		    _neighbours = 1;
		
		if(level == STABILIZE_NEIGHBOURS) 
		    _neighbours = 2;
		
		if(level == STABILIZE_ALL) 
		    _neighbours = int.MaxValue;

		
		Brick currentBrick = Singleton<BrickManager>.Instance.currentBrick;
		// Switching to NORMAL first makes the brick leave its current state before STABILIZE is
		// entered with the new data.
		currentBrick.ChangeState("NORMAL", null);
		currentBrick.ChangeState("STABILIZE", new StabilizeBrickStateData(_neighbours, 0f, false));

		Singleton<ResourceManager>.Instance.InstantiateByName("POOF", currentBrick.transform.position, null);

		_OnPowerUpExecuted();
		_OnPowerUpCompleted();
		return true;
	}
}
