/*
 * Watches each world's "BricksEarned" events and decides when the current world levels up, then
 * opens the matching popup and reports when it is done. Control runs from
 * _HandleStarsEarnedChanged to World.DoLevelUp and _LevelUp, which dispatches LEVEL_UP. It then
 * opens the popup at once or waits for LEVEL_UP_READY when waitForLevelUpAnimation is set. The
 * next PopupEvent.CLOSED leads to LEVEL_UP_COMPLETED. Init subscribes only for the world names
 * registered when it runs, so it must run after the worlds are registered.
 */
using UnityEngine;

public class WizardLevelManager : Singleton <WizardLevelManager>{
    public bool waitForLevelUpAnimation = false;

    public void Init() {
        foreach(string worldName in Singleton<WorldManager>.Instance.worldNames) {
            // The HasEventListener check keeps repeated Init calls from subscribing the same
            // handler twice.
            if(!Singleton<EventManager>.Instance.HasEventListener(worldName + "BricksEarned", this._HandleStarsEarnedChanged)) {
                Singleton<EventManager>.Instance.AddEventListener(worldName + "BricksEarned", this._HandleStarsEarnedChanged);
            }
        }
    }

    private void Start() {
		// Keeps this manager, and its listeners, alive across scene loads.
		DontDestroyOnLoad (this.transform.gameObject);
    }

    private void OnDestroy() {
        // The exists checks avoid touching singletons that are already gone during shutdown.
        if(Singleton<EventManager>.exists) {
            Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.CLOSED, this._HandleLevelUpPopupClosed);
            Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.LEVEL_UP_READY, this._HandleLevelUpReady);
            if(Singleton<WorldManager>.exists) {
                foreach(string worldName in Singleton<WorldManager>.Instance.worldNames) {
                    Singleton<EventManager>.Instance.RemoveEventListener(worldName + "BricksEarned", this._HandleStarsEarnedChanged);
                }
            }
        }
    }

    private void _HandleStarsEarnedChanged(BaseEvent evt) {
        World currentWorld = Singleton<WorldManager>.Instance.currentWorld;

        // Events for worlds other than the selected one are ignored.
        if(evt.type != currentWorld.id + "BricksEarned") {
            return;
        }

        int starCount = Singleton<VarManager>.Instance.GetVar<int>(currentWorld.id + "BricksEarned");
        WorldLevel wl = currentWorld.currentLevel;
        // currentLevel is null once every level of the world is done, so extra stars do nothing.
        if(wl == null) {
            return;
        }
        // Thresholds are cumulative. With level values 3 and 5, the second level has startValue 3
        // and levels up when the star count reaches 8.
        if(starCount >= wl.startValue + wl.levelValue) {
            currentWorld.DoLevelUp();
            this._LevelUp();
        } else {
            Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.SHOW_NEXT_STAR, null));
        }
    }

    private void _LevelUp() {
        Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.LEVEL_UP, null));

        // The flag is read at level-up time. When it is set, the popup waits until some other code
        // dispatches LEVEL_UP_READY.
        if(this.waitForLevelUpAnimation) {
            Singleton<EventManager>.Instance.AddEventListener(GameEvent.LEVEL_UP_READY, this._HandleLevelUpReady);
        } else {
            this._OpenLevelupPopup();
        }
    }

    private void _HandleLevelUpReady(BaseEvent evt) {
        Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.LEVEL_UP_READY, this._HandleLevelUpReady);
        this._OpenLevelupPopup();
    }

    private void _OpenLevelupPopup() {
        // The listener reacts to the next popup close of any kind and removes itself then.
        Singleton<EventManager>.Instance.AddEventListener(PopupEvent.CLOSED, this._HandleLevelUpPopupClosed);
        World currentWorld = Singleton<WorldManager>.Instance.currentWorld;
        // DoLevelUp has already raised the count, so 1 means the world's first level was just
        // finished.
        int worldLevel = Singleton<VarManager>.Instance.GetVar<int>(currentWorld.id);
        if(worldLevel == 1) {
            bool alllUnlevelledUnlocked = true;
            foreach(string worldName in Singleton<WorldManager>.Instance.worldNames) {
                // A world with levels that has not finished its first one blocks "LastLevelUp";
                // worlds without levels never block it.
                if(Singleton<WorldManager>.Instance.GetWorldByName(worldName).levelCount > 0 && Singleton<VarManager>.Instance.GetVar<int>(worldName) < 1) {
                    alllUnlevelledUnlocked = false;
                    break;
                }
            }
            if(alllUnlevelledUnlocked) {
                Singleton<PopupManager>.Instance.openPopup("LastLevelUp");
            } else {
                Singleton<PopupManager>.Instance.openPopup("LevelUp");
            }
        } else if(currentWorld.finalLevelCompleted) {
            // "FinalLevelUp" opens only when this world and every other world have finished their
            // last level; otherwise the normal popup is shown.
            if(this.allWorldsCompleted) {
                Singleton<PopupManager>.Instance.openPopup("FinalLevelUp");
            } else {
                Singleton<PopupManager>.Instance.openPopup("LevelUp");
            }
        } else {
            Singleton<PopupManager>.Instance.openPopup("LevelUp");
        }
    }

    private void _HandleLevelUpPopupClosed(BaseEvent evt) {
        Singleton<EventManager>.Instance.RemoveEventListener(PopupEvent.CLOSED, this._HandleLevelUpPopupClosed);
        Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.LEVEL_UP_COMPLETED, null));
    }

    /// <summary>
    /// Worlds with zero levels count as completed, since their count of 0 is at least their level
    /// count of 0.
    /// </summary>
    public bool allWorldsCompleted {
        get {
            bool allCompleted = true;
            foreach(string worldName in Singleton<WorldManager>.Instance.worldNames) {
                if(!Singleton<WorldManager>.Instance.GetWorldByName(worldName).finalLevelCompleted) {
                    allCompleted = false;
                    break;
                }
            }
            return allCompleted;
        }
    }
}
