// Stand-in for Prime31's EtceteraAndroidManager (Etcetera, Android): the review dialog, whose answer's event is raised on the next frame.
using System;
using UnityEngine;

public class EtceteraAndroidManager : MonoBehaviour {
	public static event Action askForReviewDontAskAgainEvent;
	public static event Action askForReviewRemindMeLaterEvent;
	public static event Action askForReviewWillOpenMarketEvent;

	static EtceteraAndroidManager() {
		Engine.Resetting += _Reset;
	}

	/// <summary>The review dialog: an object "ReviewDialog" whose buttons "DontAskAgain", "RemindMeLater" and "Rate"
	/// answer a touch (OnClick) with their event on the next frame and close it.</summary>
	internal static void AnswerReview() {
		GameObject dialog = new GameObject("ReviewDialog");
		_AddButton(dialog, "DontAskAgain", delegate { if(askForReviewDontAskAgainEvent != null) askForReviewDontAskAgainEvent(); });
		_AddButton(dialog, "RemindMeLater", delegate { if(askForReviewRemindMeLaterEvent != null) askForReviewRemindMeLaterEvent(); });
		_AddButton(dialog, "Rate", delegate { if(askForReviewWillOpenMarketEvent != null) askForReviewWillOpenMarketEvent(); });
	}

	private static void _AddButton(GameObject dialog, string name, Action answer) {
		GameObject button = new GameObject(name);
		button.transform.parent = dialog.transform;
		button.AddComponent<ReviewDialogButton>().answer = answer;
	}

	private class ReviewDialogButton : MonoBehaviour {
		public Action answer;

		private void OnClick() {
			Debug.Log("EtceteraAndroid: review dialog answered " + name);
			Engine.NextFrame(answer);
			Destroy(transform.parent.gameObject);
		}
	}

	private static void _Reset() {
		askForReviewDontAskAgainEvent = null;
		askForReviewRemindMeLaterEvent = null;
		askForReviewWillOpenMarketEvent = null;
	}
}
