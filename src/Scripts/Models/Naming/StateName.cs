/*
 * Holds sixteen upper case state keys, from LOADING through the mission update and level up
 * states, and an array listing them all.
 */
using UnityEngine;

public class StateName
{
    public const string LOADING = "LOADING";
    public const string START = "START";
    public const string MAIN = "MAIN";
    public const string MENU = "MENU";
    public const string SUB_MENU = "SUB_MENU";
    public const string PAUSE = "PAUSE";
    public const string INTRO = "INTRO";
    public const string GAME = "GAME";
    public const string PLACE_ROOF = "PLACE_ROOF";
    public const string BASK = "BASK";
    public const string SCORE = "SCORE";
    public const string MISSION_UPDATE = "MISSION_UPDATE";
    public const string MISSION_UPDATE_DONE = "MISSION_UPDATE_DONE";
    public const string MISSION_UPDATE_DONE_NEXT = "MISSION_UPDATE_DONE_NEXT";
    public const string LEVEL_UP = "LEVEL_UP";
    public const string LEVEL_UP_DONE = "LEVEL_UP_DONE";

    /// <summary>
    /// Lists all sixteen states in declaration order; a new state constant stays out of this list
    /// unless it is added here as well.
    /// </summary>
    public static string[] AVAILABLE_VALUES = { LOADING, START, MAIN, MENU, SUB_MENU, PAUSE, INTRO, GAME, PLACE_ROOF, BASK, SCORE, MISSION_UPDATE, MISSION_UPDATE_DONE, MISSION_UPDATE_DONE_NEXT, LEVEL_UP, LEVEL_UP_DONE };
}
