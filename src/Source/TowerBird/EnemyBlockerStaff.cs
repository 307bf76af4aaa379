using UnityEngine;

// a staff that keeps one enemy out of the game while it is selected
public class EnemyBlockerStaff : Staff
{
	public EnemyBlockerStaff(string idIn, int priceIn, string modifierVarNameIn, string blockedEnemyIn) : base(idIn, priceIn, modifierVarNameIn, blockedEnemyIn, string.Empty)
	{
	}
}
