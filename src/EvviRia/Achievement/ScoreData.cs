/*
 * Plain holder for one leaderboard entry: the numeric score, its display text, and the player's
 * name and id.
 */
using UnityEngine;

public class ScoreData {

    public int score;
    public string formattedScore;
    public string userName;
    public string userId;
    public ScoreData()
    {

    }
}
