/*
 * Fills one leaderboard row from a score: the name, the score with an "m" suffix, and either a
 * medal sprite for ranks 1 to 3 or a numbered rank above 3. A null score turns the row into a "( .
 * . . )" gap row. Names that are too long are cut back with an ellipsis, and the player's own row
 * is tinted.
 */
using UnityEngine;
using Research.Engine;

public class LeaderboardItemRenderer : MonoBehaviour
{
public void Init(ScoreData scoreData, int rank = 0, bool isOwn = false, bool useDarkBackground = true)
{
	var _playerNameField	= ZentaVel.FindChildByName(gameObject, "PlayerName").GetComponent<UILabel>();
	var _scoreField			= ZentaVel.FindChildByName(gameObject, "Score").GetComponent<UILabel>();
    var _rankField			= ZentaVel.FindChildByName(gameObject, "Rank").GetComponent<UILabel>();
	var _medal      		= ZentaVel.FindChildByName(gameObject, "Medal");
	
	// Only one of the two background children stays active; LeaderboardRenderer alternates this
	// flag to stripe the rows.
	if (useDarkBackground)
	{
		ZentaVel.FindChildByName(gameObject, "BackgroundLight").SetActive(false);
	}
	else
	{
		ZentaVel.FindChildByName(gameObject, "BackgroundDark").SetActive(false);
	}
    ZentaVel.SetLayerRecursively(gameObject, gameObject.layer);
	
	if (scoreData != null)
	{
		_playerNameField.text = scoreData.userName;
		_scoreField.text = scoreData.formattedScore + "m";
        // Rank 0 hides both the medal and the number. Ranks 1 to 3 show a medal and hide the
        // number, and higher ranks show only the number, such as "4.".
        _medal.SetActive(rank > 0 && rank <= 3);
        _rankField.text = rank.ToString() + ".";
        _rankField.gameObject.SetActive(rank > 3);

        if (rank == 1)
        {
            _medal.GetComponent<UISprite>().spriteName = "gph_medals_gold";
        }
        if (rank == 2)
        {
            _medal.GetComponent<UISprite>().spriteName = "gph_medals_silver";
        }
        if (rank == 3)
        {
            _medal.GetComponent<UISprite>().spriteName = "gph_medals_bronze";
        }
	}
	else
	{
        _medal.SetActive(false);
        _playerNameField.text = "( . . . )";
        _scoreField.text = string.Empty;
        _rankField.text = string.Empty;
	}
	
	#region show ellipsis if user string is too long
	bool _shouldTruncate = false;
	string _ellipsis     = "...";

	// Each pass drops one character from the label's processed text, plus the three ellipsis
	// characters once they have been added, then appends "...". It repeats until the processed
	// text equals the text.
	while (_playerNameField.processedText != _playerNameField.text) 
	{
		string text = _playerNameField.processedText;
		_playerNameField.text = text.Substring(0, text.Length - (_shouldTruncate ? _ellipsis.Length : 0) - 1);
		
		_playerNameField.text += _ellipsis;
		_shouldTruncate = true;
	}
	#endregion
	
	#region indicate if it is the current user score
	if (isOwn)
	{
		_playerNameField.color                           = new Color(0.7450981f, 0.1607843f, 0.282353f);
        _scoreField.color = new Color(0.7450981f, 0.1607843f, 0.282353f);
        _rankField.color = new Color(0.7450981f, 0.1607843f, 0.282353f);
	}
	#endregion
}
}
