/*
 * Places friend score markers along the right screen edge during play in WORLD_6. Friends-only
 * all-time scores load after authentication and on entering MAIN, and are cached in _scores.
 * START_GAME passes them through FriendScoresFilter and creates one marker child per kept score.
 * BASK and MAIN destroy the markers and hide the object, which START_GAME shows again. Listeners
 * are added only when showFriendScores is on.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

public class InGameFriendScores : MonoBehaviour {

	private List<FriendScoreMarker> _friendScoreMarkers	= null;
	private ScoreData[] _scores							= null;
	private Camera _camera 								= null;
	/// <summary>
	/// -1 means not yet positioned, so the first _UpdatePositions call always runs.
	/// </summary>
	private float _prevOrthographicSize					= -1;

	void Start () {
		
		// create friend score fetcher
		if( Singleton<SettingsManager>.Instance.showFriendScores ) {
			_friendScoreMarkers	= new List<FriendScoreMarker>();

			Singleton<EventManager>.Instance.AddEventListener( "GAMECENTER_USER_AUTHENTICATED", _HandleLoadScores );
			Singleton<EventManager>.Instance.AddEventListener( StateEvent.CHANGE, _HandleStateChange );
			Singleton<EventManager>.Instance.AddEventListener( GameEvent.START_GAME, _HandleStartGame );
		}

		// The camera must be cached before _UpdatePositions, which reads it.
		_camera = Camera.main;

		_UpdatePositions();
	}

	private void OnDestroy() {

		if( Singleton<EventManager>.exists ) {
			Singleton<EventManager>.Instance.RemoveEventListener( "GAMECENTER_USER_AUTHENTICATED", _HandleLoadScores );
			Singleton<EventManager>.Instance.RemoveEventListener( StateEvent.CHANGE, _HandleStateChange );
			Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.START_GAME, _HandleStartGame );
		}

		// The list is null when friend scores are turned off, and RemoveFriendScores would fail on
		// it.
		if( _friendScoreMarkers != null ) {
			RemoveFriendScores();
		}
	}

	private void _createFriendScoreMarkers() {

		// Rebuilding on each START_GAME first clears the markers from the previous game.
		if( _friendScoreMarkers != null ) {
			RemoveFriendScores();
		}

		// _scores stays null until the first load callback, so a game started before scores arrive
		// shows no markers.
		if( _scores != null && _scores.Length > 0 ) {
			Debug.Log("We have friend scores!!");

			FriendScoresFilter filter		= new FriendScoresFilter();
			List<ScoreData> displayList		= filter.FilterFriendScores( _scores );

			// create markers according to score data
			foreach( ScoreData scoreData in displayList ) {
				
				GameObject clone		= Singleton<ResourceManager>.Instance.InstantiateByName( "FRIEND_SCORE_MARKER", Vector3.zero );
				clone.transform.parent	= gameObject.transform;
				// The local position is zeroed after parenting; the marker then sets its own y
				// from its score.
				clone.transform.localPosition = Vector3.zero;
				
				FriendScoreMarker fsmComp	= clone.GetComponent<FriendScoreMarker>();
				fsmComp.scoreData 			= scoreData;
				
				_friendScoreMarkers.Add( fsmComp );
			}
		}
	}

	public void RemoveFriendScores() {

		// Markers are removed from the list while they are destroyed, so the loop walks a copy to
		// avoid changing the list being enumerated.
		FriendScoreMarker[] arr	= new FriendScoreMarker[ _friendScoreMarkers.Count ];
		_friendScoreMarkers.CopyTo( arr );

		foreach( FriendScoreMarker marker in arr ) {

			_friendScoreMarkers.Remove( marker );
			Destroy( marker.gameObject );
		}
	}

	private void _LoadScores() {

		// The leaderboard id is "WORLD_6" followed by the base id, the same worldId plus base form
		// that WorldLeaderboardItem builds.
		Singleton<LeaderboardManager>.Instance.LoadScores(
			"WORLD_6" + Singleton<SettingsManager>.Instance.worldHeightLeaderboardBaseId,
			_HandleScoresLoaded,
			UserScope.FriendsOnly,
			TimeScope.AllTime );
	}
	
	private void _HandleLoadScores( BaseEvent evt ) {
		Debug.Log("Load In Game Scores");
		_LoadScores();
	}
	
	/// <summary>
	/// New scores only replace the cache; the markers on screen change at the next START_GAME.
	/// </summary>
	private void _HandleScoresLoaded( ScoreData[] scores ) {
		Debug.Log("In Game Scores Loaded");
		_scores = scores;
	}

	private void _HandleStateChange( BaseEvent evt ) {

		string stateName = ( evt as StateEvent ).stateName;

		switch( stateName ) {
			case "BASK":
			case "MAIN":

				// remove friend scores immediately
				if( _friendScoreMarkers != null ) {
					RemoveFriendScores();
				}
				gameObject.SetActive(false);

				// load in the scores for the main menu
				// BASK state is when the bucket action starts/stops, which triggers
				// a save data event
				if( stateName == "MAIN" ) {
					// Only MAIN reloads scores, because BASK also fires around save events.
					_LoadScores();
				}
				break;
		}
	}

	private void Update() {
		_UpdatePositions();
	}
	
	private void _UpdatePositions() {
		// Repositioning happens only on the first call or after the camera zoom changes, not every
		// frame.
		if( _prevOrthographicSize == -1 || _camera.orthographicSize != _prevOrthographicSize ) {

			Vector3 screenPosition	= _camera.WorldToScreenPoint( transform.position );
			// x is moved to the right edge of the camera's pixel rect, while the screen y and
			// depth stay the same, and the result is converted back to world space.
			screenPosition.x		= _camera.pixelRect.width + _camera.pixelRect.x;
			transform.position		= _camera.ScreenToWorldPoint( screenPosition );

			_prevOrthographicSize	= _camera.orthographicSize;
		}
	}

	private void _HandleStartGame( BaseEvent evt ) {
		if( Singleton<WorldManager>.Instance.currentWorld.id == "WORLD_6" ) {

			// tutorial level 10 is the only place we want friend scores to *not* show up
			if( !Singleton<TutorialsManager>.Instance.hasActiveTutorial || Singleton<TutorialsManager>.Instance.currentTutorial.friendScoresEnabled ) {
				
				// create friend score markers
				_createFriendScoreMarkers();
				gameObject.SetActive( true );
			}
		}
	}
}
