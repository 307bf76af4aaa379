// Stand-in for Prime31's EtceteraAndroid (Etcetera, Android): review prompt, store page, gallery and web view, kept here and shown nowhere.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class EtceteraAndroid {
	/// <summary>Titles of the review dialogs asked for, in order.</summary>
	public static List<string> reviewRequests = new List<string>();
	/// <summary>Names of the images saved to the gallery, in order.</summary>
	public static List<string> savedImages = new List<string>();

	static EtceteraAndroid() {
		Engine.Resetting += _Reset;
	}

	public static void askForReviewNow(string title, string message) {
		reviewRequests.Add(title);
		Debug.Log("EtceteraAndroid: review dialog \"" + title + "\": DontAskAgain, RemindMeLater, Rate");
		EtceteraAndroidManager.AnswerReview();
	}

	public static void openReviewPageInPlayStore() {
	}

	/// <summary>True when there is an image file at that path.</summary>
	public static bool saveImageToGallery(string pathToPhoto, string title) {
		if(!File.Exists(pathToPhoto)) {
			return false;
		}
		savedImages.Add(title);
		Debug.Log("EtceteraAndroid: saved " + pathToPhoto + " to the gallery as " + title);
		return true;
	}

	public static void showWebView(string url) {
	}

	private static void _Reset() {
		reviewRequests.Clear();
		savedImages.Clear();
	}
}
