/*
 * Score board for one world: assigning world binds the child HeightLabel output to the var named
 * by the world id plus Score_MaxOverall, and a button added to this object opens the leaderboard
 * for the current world while the state is MAIN.
 */
using UnityEngine;

public class WorldScoreBoard : MonoBehaviour{
	private World _world;
	private bool _initialized = false;

	private UIDelegateButton _gameCenterButtonDelegate;

	public World world{
		get{ return _world; }
		set{
			_HandleWorldChange(value);
		}
	}
	
	// Use this for initialization
	void Start(){
		if(!_initialized && _world != null) _Init();    
        
        _gameCenterButtonDelegate = gameObject.AddComponent<UIDelegateButton>();
        _gameCenterButtonDelegate.Release += _HandleGameCenterClick;
	}
	
	private void _Init(){
		// Binding happens once; a later world assignment updates _world but not the label.
		if(_initialized) return;

		UIVarOutput heightLabel = ZentaVel.FindInChildrenByName<UIVarOutput>(gameObject, "HeightLabel");
		heightLabel.varPicker.selected = _world.id + "Score_MaxOverall";
        
        _initialized = true;
	}

	void OnDestroy(){
		if(_gameCenterButtonDelegate != null){
			_gameCenterButtonDelegate.Release -= _HandleGameCenterClick;
		}
	}

    private void _HandleGameCenterClick(UIDelegateButton uiDelegateButton, object data){
		if(Singleton<StateManager>.Instance.state != "MAIN") return;

		Debug.Log("Show Gamecenter for " + _world.id);
        // The leaderboard id joins the current world's id with the base id from settings, not this
        // board's own world.
        Singleton<LeaderboardManager>.Instance.ShowLeaderboard(Singleton<WorldManager>.Instance.currentWorld.id + Singleton<SettingsManager>.Instance.worldHeightLeaderboardBaseId);
    }

    private void _HandleWorldChange(World worldIn){
        _world = worldIn;
        _Init();
    }
}
