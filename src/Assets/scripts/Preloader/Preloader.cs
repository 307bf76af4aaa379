using UnityEngine;
using System.Collections;

/// <summary>
/// Loads the "Game" scene in the background, draws a progress bar, then hides its own UI root.
/// </summary>
public class Preloader : MonoBehaviour {

    public UILabel label;		// progress value (not used, but would display progress)
    public UISprite fill;		// progress bar fill sprite
    public GameObject nguiRoot;	// preloader nguiRoot. Use this to turn off the preloader scene after the actual game scene is loaded

	void Start() {

        // aynchronously load game scene
        // once that's done preloader ngui root is deactivated and game scene is initialized without loading in a new ngui root
		_LoadLevel("Game");

        // start progress bar off at 0
		_progress = 0;
	}

    /// <summary>
    /// Loads a scene asynchronously using Unity 3.5 mechanism
    /// Doesn't work with the WWW mechanism
    /// </summary>
    /// <param name="name">Name of the Scene we want to load</param>
	private void _LoadLevel( string name ) {
		AsyncOperation async = Application.LoadLevelAsync(name);
		// StartCoroutine runs the loop once before returning, so Start's later _progress = 0
		// overwrites that first value.
		StartCoroutine( _LoadLevelAsync(async) );
	}

	private IEnumerator _LoadLevelAsync(AsyncOperation async) {
		while(!async.isDone) {
			_progress = async.progress;
			yield return null;
		}
        // Runs once isDone is true, so the preloader UI is hidden only after the game scene has
        // loaded.
        nguiRoot.SetActive(false);
	}

    /// <summary>
    /// Filled progress bar sprite as progress percentage
    /// </summary>
	float _progress {
		set {
            float progress = value;
            if (progress > 1)
                progress = 1;
			// Values above 1 are clamped; the bar is 500 wide when full, and 0.9 gives 450.
			fill.width = Mathf.CeilToInt(500*progress);
		}
	}
}
