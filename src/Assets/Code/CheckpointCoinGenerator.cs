/*
 * Counts up the coin reward shown under a level message and credits it to the CoinsEarned var. The
 * object starts hidden 5000 units to the left; StartMoveIn slides it back, and its completion
 * starts a one-second 0-to-1 value tween in which each step credits only the newly counted coins.
 * If the object is destroyed before counting ends, the uncounted rest is credited then, so the
 * full reward is paid once counting has begun.
 */
using UnityEngine;
using System.Collections;

public class CheckpointCoinGenerator : MonoBehaviour {
    private const float _GENERATION_TIME = 1f;
    private const float _OFFSET_X_HIDDEN = -5000;

    public float moveInTime = 0.4f;

    private UILabel _uiLabel;
    private int _coinsToGenerate;
    private int _coinsGenerated;


	void Start () {
		_uiLabel = gameObject.GetComponentInChildren<UILabel>();
        _uiLabel.text = "0";

        var pos = transform.localPosition;
        pos.x += _OFFSET_X_HIDDEN;
        transform.localPosition = pos;
	}

    void OnDestroy() {
        iTween.Stop(gameObject);

        if(Singleton<EventManager>.exists) {
            Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.STOP_COIN_LOOP, null, 0f));
        }
        // Credits coins not yet counted, e.g. destroyed at 30 of 50 adds 20; before counting
        // starts both counts are 0, so nothing is added.
        _CheckCoinsLeft();
    }

    private void _CheckCoinsLeft() {
        int remainingCoins = _coinsToGenerate - _coinsGenerated;

        if(remainingCoins > 0 && Singleton<VarManager>.exists) {
            Singleton<VarManager>.Instance.AddToVar<int>("CoinsEarned", remainingCoins);
        }
    }
	
    public void StartMoveIn() {
        var optionsMove = new Hashtable();
        optionsMove.Add("time", moveInTime);
        optionsMove.Add("islocal", true);
        optionsMove.Add("delay", 0.1f);
        // Subtracting the negative offset undoes the shift from Start, returning the object to its
        // placed x.
        optionsMove.Add("x", transform.localPosition.x - _OFFSET_X_HIDDEN);
        optionsMove.Add("easeType", "easeInOutQuad");

        optionsMove.Add("onstart", "_HandleMoveInStared");
        optionsMove.Add("onstarttetarget", gameObject);

        optionsMove.Add("oncomplete", "_StartCoinsGeneration");
        optionsMove.Add("oncompletetarget", gameObject);
        iTween.MoveTo(gameObject, optionsMove);
    }

    private void _HandleMoveInStared() {
        Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.SHOW_DRIFTING_MESSAGE, null, 0f));
    }

    private void _StartCoinsGeneration() {
        _coinsToGenerate = Singleton<TowerLevelManager>.Instance.GetCurrentCoinReward();
        _coinsGenerated = 0;

        if(Singleton<VarManager>.Instance.HasVar("WA_IAP_COIN_DOUBLER") && Singleton<VarManager>.Instance.GetVar<bool>("WA_IAP_COIN_DOUBLER")) {
            // Doubled when the WA_IAP_COIN_DOUBLER var exists and is true, e.g. 25 coins become
            // 50.
            _coinsToGenerate *= 2;
        }

        var optionsValue = new Hashtable();
        optionsValue.Add("from", 0);
        optionsValue.Add("to", 1);
        optionsValue.Add("time", _GENERATION_TIME);
        optionsValue.Add("delay", 0.5f);

        optionsValue.Add("onstart", "_CoinGenerationStart");
        
        optionsValue.Add("onupdate", "_CoinGenerationUpdate");
        
        optionsValue.Add("oncomplete", "_CoinGenerationComplete");

        iTween.ValueTo(gameObject, optionsValue);
    }

    private void _CoinGenerationStart() {
        Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.START_COIN_LOOP, null, 0f));
    }

    private void _CoinGenerationUpdate(float val) {
        int lastValue = _coinsGenerated;
        // Ceil keeps the count ahead: with 50 coins, val 0.05 gives 3 and val 0.07 gives 4, so 1
        // more coin is credited; at val 1 the count equals the total.
        _coinsGenerated = (int)Mathf.Ceil(val * _coinsToGenerate);
        int diff = _coinsGenerated - lastValue;

        _uiLabel.text = _coinsGenerated.ToString();

        if(diff > 0) {
            Singleton<VarManager>.Instance.AddToVar<int>("CoinsEarned", diff);
        }
    }

    private void _CoinGenerationComplete() {
        Singleton<EventManager>.Instance.DispatchEvent(new EffectEvent(EffectEvent.STOP_COIN_LOOP, EffectEvent.NATURAL, 0f));
    }
}
