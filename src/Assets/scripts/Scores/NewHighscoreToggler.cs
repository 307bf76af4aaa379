using UnityEngine;

/// <summary>
/// Shows the new-highscore label once every ScoreItem has finished counting; the check runs only
/// once.
/// </summary>
public class NewHighscoreToggler : MonoBehaviour {

	public ScoreItem[] scoreItems				= null;
	public GameObject newHighscoreLabel			= null;
	private bool _newHighscoreCheckCompleted	= false;

	private void Start() {
		newHighscoreLabel.SetActive(false);
	}
	
	private void Update () {
		
		if( !_newHighscoreCheckCompleted ) {

			// make sure all increments are finished
			bool allIncrementsFinished	= true;
			// An empty scoreItems array counts as finished at once.
			foreach( ScoreItem scoreItem in scoreItems ) {
				if( !scoreItem.incrementFinished ) {
					allIncrementsFinished	= false;
				}
			}

			// if all increments are done, check for a new high score
			if( allIncrementsFinished ) {
			
    			float newHighScore = Singleton<VarManager>.Instance.GetVar<float>("Score_NewMaxOverall");

    			// Any nonzero Score_NewMaxOverall counts as a new high score.
    			if( newHighScore != 0f ) {
    				newHighscoreLabel.SetActive(true);
    			}

				_newHighscoreCheckCompleted	= true;
			}
		}
	}
}
