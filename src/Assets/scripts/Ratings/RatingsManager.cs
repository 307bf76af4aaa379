/*
 * Limits how often the Android review prompt appears. Init registers two saved vars: the time of
 * the last prompt and an opt-out flag. CheckForRating reads them to decide whether to prompt. The
 * review-dialog callbacks subscribed in Start set the opt-out flag.
 */
using UnityEngine;

public class RatingsManager : Singleton<RatingsManager> {

	private const int HOURS_BETWEEN_RATING_REQUEST	= 24;

	/// <summary>
	/// Mono Behaviors
	/// </summary>
	private void Start () {

		// These callbacks fire from the review dialog that askForReviewNow opens, so they must be
		// attached before CheckForRating is first used.
		EtceteraAndroidManager.askForReviewDontAskAgainEvent	+= _HandleDontAskAgain;
		EtceteraAndroidManager.askForReviewRemindMeLaterEvent	+= _HandleRemindMeLater;
		EtceteraAndroidManager.askForReviewWillOpenMarketEvent	+= _HandleOpenMarket;
	}

	private void OnDestroy() {

		EtceteraAndroidManager.askForReviewDontAskAgainEvent	-= _HandleDontAskAgain;
		EtceteraAndroidManager.askForReviewRemindMeLaterEvent	-= _HandleRemindMeLater;
		EtceteraAndroidManager.askForReviewWillOpenMarketEvent	-= _HandleOpenMarket;
	}

	/// <summary>
	/// Initializes this instance.
	/// </summary>
	public void Init() {

		// The defaults of 0 and false mean a fresh install has never been asked and has not opted
		// out.
		Singleton<VarManager>.Instance.RegisterVar( new VarData<int>( "TIME_OF_RATE_REQUEST", 0 ) );
		Singleton<VarManager>.Instance.RegisterVar( new VarData<bool>( "DONT_ASK_FOR_RATE_AGAIN", false ) );

		Singleton<SaveDataManager>.Instance.RegisterVar( "TIME_OF_RATE_REQUEST" );
		Singleton<SaveDataManager>.Instance.RegisterVar( "DONT_ASK_FOR_RATE_AGAIN" );

		// Registering save events on both vars lets SaveDataManager persist them whenever they
		// change.
		Singleton<SaveDataManager>.Instance.RegisterSaveEvent( "TIME_OF_RATE_REQUEST" );
		Singleton<SaveDataManager>.Instance.RegisterSaveEvent( "DONT_ASK_FOR_RATE_AGAIN" );
	}

	/// <summary>
	/// Checks to see if he can ask for a rating and asks if he can
	/// </summary>
	/// <returns><c>true</c>, if for rating was checked, <c>false</c> otherwise.</returns>
	public bool CheckForRating( string title, string message ) {

		bool dontAskAgain = Singleton<VarManager>.Instance.GetVar<bool>("DONT_ASK_FOR_RATE_AGAIN");

		if( dontAskAgain ) {
			Debug.Log( "Dont ask for review again" );
			return false;
		}

		// Whole seconds since the Unix epoch in UTC, matching the stored timestamp's units.
		int currentTime = System.Convert.ToInt32( System.DateTime.UtcNow.Subtract( new System.DateTime( 1970, 1, 1 ) ).TotalSeconds );
		int prevTime = Singleton<VarManager>.Instance.GetVar<int>("TIME_OF_RATE_REQUEST");
		int diff = currentTime - prevTime;

		// The gap must exceed 86,400 seconds. With the default prevTime of 0 the first check
		// always prompts. For example, prev 1,000,000 and current 1,086,401 gives 86,401, so it
		// prompts.
		if ( diff > 24 * 3600 ) {
			// The time is stored before the dialog opens, so the next 24 hours are skipped
			// whatever the player answers.
			Singleton<VarManager>.Instance.SetVar<int>( "TIME_OF_RATE_REQUEST", currentTime );
			EtceteraAndroid.askForReviewNow( title, message );
			return true;
		}

		return false;
	}

	// Open the store review page
	public void OpenReviewPage() {

		Debug.Log("OpenReviewPage Regular");
		EtceteraAndroid.openReviewPageInPlayStore();
	}

	private void _HandleDontAskAgain() {

		Singleton<VarManager>.Instance.SetVar<bool>( "DONT_ASK_FOR_RATE_AGAIN", true );
	}

	private void _HandleRemindMeLater() {}

	/// <summary>
	/// Opening the store counts like an explicit opt-out; only remind-me-later leaves the flag
	/// unset.
	/// </summary>
	private void _HandleOpenMarket() {

		Singleton<VarManager>.Instance.SetVar<bool>( "DONT_ASK_FOR_RATE_AGAIN", true );
	}
}
