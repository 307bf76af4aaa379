/*
 * Holds one shake group key, naming the group of game world cameras.
 */
using UnityEngine;

public class ShakeGroupName
{
    //Cameras.
    public const string GAMEWORLD_CAMERAS_GROUP = "GAMEWORLD_CAMERAS_GROUP";
}
