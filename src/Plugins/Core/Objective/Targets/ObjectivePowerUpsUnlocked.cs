/*
 * Completes once enough of four fixed upgrade vars have a value of zero or more. For example, a
 * target of 2 with values 0, -1, 3 and -1 counts 2 and completes. A target of zero or less always
 * completes.
 */
using System.Collections.Generic;

public class ObjectivePowerUpsUnlocked : ObjectiveTarget
{
	private int _targetNrOfPowerUpsUnlocked;

	public ObjectivePowerUpsUnlocked(int targetNrOfPowerUpsUnlockedIn, string replaceTextIn = null) : base(replaceTextIn)
	{
		_targetNrOfPowerUpsUnlocked = targetNrOfPowerUpsUnlockedIn;
	}

	protected override bool _GetIsCompleted()
	{
		List<string> powerupVars = new List<string> { "UpgradableGoldenBricks", "UpgradableMiniBase", "UpgradableStabilize", "UpgradableLongBricks" };
		int nrOfPowerupsUnlocked = 0;

		foreach(string powerupVar in powerupVars)
		{
			if(VarManager.Instance.GetVar<int>(powerupVar) >= 0)
				nrOfPowerupsUnlocked++;
		}

		return _targetNrOfPowerUpsUnlocked <= nrOfPowerupsUnlocked;
	}
}
