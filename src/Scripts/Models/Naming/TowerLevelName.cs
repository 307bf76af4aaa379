/*
 * Holds seven numbered level keys, LEVEL_0 to LEVEL_6, and LEVEL_LOOP, each value equal to its
 * constant name.
 */
using UnityEngine;

public class TowerLevelName
{
	public const string LEVEL_0 = "LEVEL_0";
	public const string LEVEL_1 = "LEVEL_1";
	public const string LEVEL_2 = "LEVEL_2";
	public const string LEVEL_3 = "LEVEL_3";
	public const string LEVEL_4 = "LEVEL_4";
	public const string LEVEL_5 = "LEVEL_5";
	public const string LEVEL_6 = "LEVEL_6";
	public const string LEVEL_LOOP = "LEVEL_LOOP";
}
