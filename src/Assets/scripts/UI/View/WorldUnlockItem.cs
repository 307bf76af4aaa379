/*
 * Menu data item that pairs a var name prefix with an unlocked flag for one world unlock row.
 */
using UnityEngine;

public class WorldUnlockItem : MenuDataItem{
	public string varName;
	public bool unlocked;

	public WorldUnlockItem(string varNameIn, string idIn) : base(idIn){
		varName = varNameIn;
	}
}
