// Stand-in for Prime31's EtceteraAndroidManager (Etcetera, Android): the review dialog's events, raised on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EtceteraAndroidManager : MonoBehaviour {
	public static event Action askForReviewDontAskAgainEvent;
	public static event Action askForReviewRemindMeLaterEvent;
	public static event Action askForReviewWillOpenMarketEvent;

	private static List<Action> _answers = new List<Action>();

	static EtceteraAndroidManager() {
		Engine.FrameStarting += _Answer;
		Engine.Resetting += _Reset;
	}

	/// <summary>Nobody is there to press a button of the dialog: it answers "remind me later".</summary>
	internal static void AnswerReview() {
		_answers.Add(delegate {
			if(askForReviewRemindMeLaterEvent != null) {
				askForReviewRemindMeLaterEvent();
			}
		});
	}

	private static void _Answer() {
		List<Action> answers = new List<Action>(_answers);
		_answers.Clear();
		foreach(Action answer in answers) {
			answer();
		}
	}

	private static void _Reset() {
		_answers.Clear();
		askForReviewDontAskAgainEvent = null;
		askForReviewRemindMeLaterEvent = null;
		askForReviewWillOpenMarketEvent = null;
	}
}
