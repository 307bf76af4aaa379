/*
 * Puts a loading panel in view instantly on start, then slides it away over one second once the
 * state changes to START or MAIN. Both moves tween the local y position with iTween, to 400 when
 * shown and to -400 when hidden.
 */
using UnityEngine;
using System.Collections;

public class LoadingPanel : MonoBehaviour {
    private const int HIDDEN_Y = -400;
    private const int SHOWN_Y = 400;

    void Start() {
		_Show(true);
        Singleton<EventManager>.Instance.AddEventListener(StateEvent.CHANGE, _HandleStateChange);
    }
    void OnDestroy() {
        if (Singleton<EventManager>.exists) {
            Singleton<EventManager>.Instance.RemoveEventListener(StateEvent.CHANGE, _HandleStateChange);
        }
    }
    void Update() {}
    
    private void _HandleStateChange(BaseEvent evt) {
        var _state = (evt as StateEvent).stateName;
		switch(_state) {
			case "START":
			case "MAIN":
                _Hide();
            break;
        }
    }

    private void _Hide(bool instant = false) {
        var _data = new Hashtable();

        // A time of 0 makes the move immediate; otherwise it lasts one second.
        _data.Add("time", instant ? 0 : 1f);
        _data.Add("islocal", true);
        _data.Add("y", HIDDEN_Y);

        iTween.MoveTo(gameObject, _data);
    }

    private void _Show(bool instant = false) {
        var _data = new Hashtable();

        _data.Add("time", instant ? 0 : 1f);
        _data.Add("islocal", true);
        _data.Add("y", SHOWN_Y);

        iTween.MoveTo(gameObject, _data);
    }
}
