/*
 * A menu data item that names one world; its id defaults to BricksEarned.
 */
using UnityEngine;

public class DiplomaItem : MenuDataItem
{
	private string _worldName;
	
	public DiplomaItem(string worldNameIn, string idIn = "BricksEarned") : base(idIn)
	{
		_worldName = worldNameIn;
	}
	
	public string worldName
	{
		get { return _worldName; }
	}
}
