/*
 * When the spinner starts, sets its child label named Label to the localized text for loading high
 * scores.
 */
using UnityEngine;

public class LeaderboardSpinnerRenderer : MonoBehaviour
{
    void Start()
    {
        UILabel _label = ZentaVel.FindChildByName(gameObject, "Label").GetComponent<UILabel>();
        if (_label != null)
        {
            _label.text = LanguageManager.Gets("LOADING_HIGHSCORES");
        }
    }
}
