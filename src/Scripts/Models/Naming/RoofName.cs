/*
 * Holds one ending, _ROOF, whose leading underscore serves as the separator.
 */
using UnityEngine;

public class RoofName
{
	public const string _ROOF = "_ROOF";
}
