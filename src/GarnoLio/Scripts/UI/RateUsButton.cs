/*
 * Keeps the inherited URL setup, but a click opens the ratings manager's review page instead.
 */
using UnityEngine;

public class RateUsButton : OpenWebPageButton {
	
	protected override void _GenerateUrl() {
		base._GenerateUrl();
	}
	
	protected override void OnClick() {
		Singleton<RatingsManager>.Instance.OpenReviewPage();
	}
}
