/*
 * Shows one friend's score as a label placed at a height that follows the score, with the score in
 * metres and a shortened name. Setting scoreData repositions the marker at once. The labels are
 * only looked up in Start, so text set before then is filled in when Start reruns the update.
 * Color comes from ColorManager and follows color-change events.
 */
using UnityEngine;

public class FriendScoreMarker : MonoBehaviour {

	private const int _CUTOFF_LENGTH		= 25;
	
	private UILabel _scoreLabel				= null;
	private UILabel _nameLabel				= null;
	
	private ScoreData _scoreData 			= null;
	/// <summary>
	/// The setter repositions the marker and refreshes its labels, so assigning data is all a
	/// caller needs to do.
	/// </summary>
	public ScoreData scoreData {
		get{ return _scoreData; }
		set {
			_scoreData = value;
			_UpdatePositionAndContent();
		}
	}

	/* Mono Behaviors
	----------------------------------------------*/
	void Start () {
		
		_scoreLabel = ZentaVel.FindInChildrenByName<UILabel>( gameObject, "ScoreLabel" );
		_nameLabel = ZentaVel.FindInChildrenByName<UILabel>( gameObject, "NameLabel" );
		
		// Rerunning the update here fills the labels when scoreData was assigned right after
		// instantiation, before Start had found them.
		_UpdatePositionAndContent();
		_UpdateColor();

		Singleton<EventManager>.Instance.AddEventListener( GameEvent.COLOR_CHANGE, _HandleBackgroundColorChange );
	}

	private void OnDestroy() {

		if( Singleton<EventManager>.exists ) {
			Singleton<EventManager>.Instance.RemoveEventListener( GameEvent.COLOR_CHANGE, _HandleBackgroundColorChange );
		}
	}

	/* Position and Content
	----------------------------------------------*/
	private void _UpdatePositionAndContent() {
		_UpdatePosition();
		_UpdateContent();
	}

	private void _UpdatePosition() {
		Vector3 localPosition			= gameObject.transform.localPosition;
		// Integer division maps score to local height, for example a score of 1234 gives y = 123.
		localPosition.y					= scoreData.score / 10;
		gameObject.transform.localPosition	= localPosition;
	}


	private void _UpdateContent() {
		
		Vector3 localPosition			= gameObject.transform.localPosition;
		localPosition.y					= scoreData.score / 10;
		gameObject.transform.localPosition	= localPosition;

		if( _scoreLabel != null ) {
			_scoreLabel.text = scoreData.score.ToString() + "m";
		}
		
		if( _nameLabel != null ) {
			string userName = scoreData.userName;
			// Names longer than 25 characters keep their first 25 and gain "...", so a label shows
			// at most 28 characters.
			if( userName.Length > _CUTOFF_LENGTH ) {
				userName = userName.Substring( 0, _CUTOFF_LENGTH ) + "...";
			}
			_nameLabel.text = userName;
		}
	}

	/* Background Colors
	----------------------------------------------*/
	private void _UpdateColor( int colorIndex = 0 ) {

		// Index 0 is used at Start before any color-change event has arrived.
		Color bgColor = Singleton<ColorManager>.Instance.GetColorForLevel( colorIndex, "FRIEND_SCORES" );
		
		if( _scoreLabel != null ) {
			_scoreLabel.color = bgColor;
		}
		
		if( _nameLabel != null ) {
			_nameLabel.color = bgColor;
		}
	}

	private void _HandleBackgroundColorChange( BaseEvent evt ) {
		// The event payload is expected to be a boxed int color index.
		int colorIndex = (int) evt.data;
		_UpdateColor( colorIndex );
	}
}
