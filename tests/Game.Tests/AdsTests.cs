/*
 * Tests what happens in the main menu after a round: an interstitial ad is requested, or a rating
 * request is made instead. ChartBoost is asked first and AdMob only after it, and each failure is
 * reported both as AD_FAILED with the service name and as a GA event. A request needs some time
 * played and respects the ad interval. Once a later world is reached, the rating request replaces
 * the ad, waits a day between asks, and stops after "don't ask again". The helpers read the shared
 * singletons, so _Events only collects events dispatched after it is called.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	/// <summary>Back in MAIN after a round, an ad is asked for (or the player for a rating); the round reaches the analytics.</summary>
	public class AdsTests : GameTest {
		private static VarManager _vars {
			get { return Singleton<VarManager>.Instance; }
		}

		// the data of every event of that type, in order
		private static List<object> _Events(string type) {
			List<object> seen = new List<object>();
			Singleton<EventManager>.Instance.AddEventListener(type, delegate(BaseEvent e) { seen.Add(e.data); });
			return seen;
		}

		/// <summary>
		/// Returns the first GA event with that name, or null when none matches.
		/// </summary>
		private static GA.Event _Analytics(string eventName) {
			return GA.events.Find(delegate(GA.Event e) { return e.eventName == eventName; });
		}

		[Fact]
		public void BackFromARoundEachAdServiceIsAskedInTurnAndTheRoundReachesTheAnalytics() {
			RoundTests.ReturningPlayer(dataPath, "");
			Boot();
			WorldSelectTests._Tap();
			// Subscribed after the world-select tap, so only failures caused by the round's return
			// are collected.
			List<object> failed = _Events(GameEvent.AD_FAILED);
			SaveLoadTests._PlayRound();

			Assert.Equal("MAIN", Singleton<StateManager>.Instance.state);
			// The order matters: AdMob is tried only after ChartBoost has failed.
			Assert.Equal(new object[] { "ChartBoost", "AdMob" }, failed.ToArray());
			Assert.NotNull(_Analytics("Ad:Interstitial:Failed:ChartBoost"));
			Assert.NotNull(_Analytics("Ad:Interstitial:Failed:AdMob"));
			// The tower height event carries the world's best overall score as its value.
			Assert.Equal(_vars.GetVar<float>("WORLD_1Score_MaxOverall"), _Analytics("Game:Tower:Height:WORLD_1_1").value);

			// the shop shows the banner while it is open
			List<object> banners = _Events(GameEvent.BANNER_AD_SHOWN);
			WorldSelectTests._Click("ShopButton");
			Engine.RunSeconds(1f);
			Assert.Equal(new object[] { "AdMob" }, banners.ToArray());
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void NoAdIsAskedForBeforeAnyPlayAndThenOnlyAtItsInterval() {
			Boot();
			List<object> failed = _Events(GameEvent.AD_FAILED);
			AdManager ads = Singleton<AdManager>.Instance;
			// With nothing played yet, ShowAd returns false and no ad service is contacted.
			Assert.False(ads.ShowAd());
			Assert.Empty(failed);

			// as a round's end counts the time played
			_vars.SetVar<float>("TimePlayed_Total", 30f);
			// Three calls at an interval of 2 make two requests, each of them ChartBoost then
			// AdMob, which gives four failures.
			ads.adInterval = 2;
			ads.ShowAd();
			ads.ShowAd();
			ads.ShowAd();
			Assert.Equal(new object[] { "ChartBoost", "AdMob", "ChartBoost", "AdMob" }, failed.ToArray());
		}

		[Fact]
		public void OnceWorld2IsReachedTheRatingIsAskedForNotTwiceADayAndNotAfterDontAskAgain() {
			// World 2 is reached and both unlock popups are marked as shown, so nothing else
			// interrupts the return to the menu.
			RoundTests.ReturningPlayer(dataPath, "WORLD_1:int:1 WORLD_1BricksEarned:int:5 WORLD_2:int:1 WORLD_2BricksEarned:int:7 WORLD_2UnlockShown:bool:True WORLD_3UnlockShown:bool:True");
			Boot();
			WorldSelectTests._Tap();
			List<object> failed = _Events(GameEvent.AD_FAILED);
			SaveLoadTests._PlayRound();
			// The rating request takes the place of the ad, so no AD_FAILED is dispatched.
			Assert.Single(EtceteraAndroid.reviewRequests);
			Assert.Empty(failed);
			WorldSelectTests._Click("ReviewDialog/RemindMeLater");

			// asked less than a day ago: an ad instead
			SaveLoadTests._PlayRound();
			Assert.Single(EtceteraAndroid.reviewRequests);
			// The rating was asked less than a day ago, so the ad services are asked again: two
			// failures.
			Assert.Equal(2, failed.Count);

			// Moves the stored request time back by 25 * 3600 = 90000 seconds, more than a day, so
			// the next round asks for the rating again.
			_vars.AddToVar<int>("TIME_OF_RATE_REQUEST", -25 * 3600);
			SaveLoadTests._PlayRound();
			Assert.Equal(2, EtceteraAndroid.reviewRequests.Count);
			WorldSelectTests._Click("ReviewDialog/DontAskAgain");
			// One frame lets the choice be stored before the variable and the save file are
			// checked.
			Engine.Step();
			Assert.True(_vars.GetVar<bool>("DONT_ASK_FOR_RATE_AGAIN"));
			Assert.Contains("\"DONT_ASK_FOR_RATE_AGAIN\" type=\"bool\">True", File.ReadAllText(new SaveFile().path));
			_vars.AddToVar<int>("TIME_OF_RATE_REQUEST", -25 * 3600);
			// Even with another day passed, DONT_ASK_FOR_RATE_AGAIN makes CheckForRating return
			// false.
			Assert.False(Singleton<RatingsManager>.Instance.CheckForRating("", ""));
			Assert.Empty(Engine.Errors);
		}
	}
}
