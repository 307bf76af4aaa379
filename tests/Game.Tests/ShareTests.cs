/*
 * Tests the share popup of the round summary. _ReachSummary plays a returning player's round to
 * BASK by dropping every brick past the tower. BtnShare then writes screenshot.png into dataPath
 * and opens the Share popup. Its buttons are checked against the recorded gallery saves and
 * Android calls, and a second share, the NEXT button and a share from MAIN are checked against the
 * popup count and state.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class ShareTests : GameTest {
		private static string _State() {
			return Singleton<StateManager>.Instance.state;
		}

		private string _screenshot {
			get { return Path.Combine(dataPath, "screenshot.png"); }
		}

		// a returning player's round, three bricks dropped past the tower, the roof: the score summary
		private void _ReachSummary() {
			RoundTests.ReturningPlayer(dataPath, "");
			Boot();
			FingerGestures.Tap(new Vector2(320, 480));
			Engine.RunSeconds(2f);
			RoundTests.Touch("StartButton");
			// There is no pass limit: the loop runs until BASK, each pass pushing a brick 600 to
			// the right and down so it misses the tower.
			while(_State() != "BASK") {
				Engine.RunSeconds(0.2f);
				RoundTests.Drag(600, 0);
				RoundTests.Drag(0, -300);
				Engine.RunSeconds(1f);
			}
			Engine.RunSeconds(2f);
		}

		[Fact]
		public void SharingTheTowerFromTheSummary() {
			_ReachSummary();
			RoundTests.Touch("BtnShare");
			// The camera flash is there on the same step as the touch, before the two seconds that
			// open the popup.
			Assert.NotNull(GameObject.Find("Center/CameraFlash(Clone)"));
			Engine.RunSeconds(2f);
			Assert.Equal("Share", Singleton<PopupManager>.Instance.topPopupName);
			Assert.Equal(1, Singleton<VarManager>.Instance.GetVar<int>("TowersShared"));
			// The screenshot is read back and two runs of its header bytes are compared with fixed
			// values.
			byte[] png = File.ReadAllBytes(_screenshot);
			Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png[0..8]);
			Assert.Equal(new byte[] { 0, 0, 2, 128, 0, 0, 3, 192 }, png[16..24]);

			RoundTests.Touch("CRButton");
			// CRButton saves one image to the gallery and relabels itself. ShareButton builds an
			// ACTION_SEND intent on the screenshot file and starts a chooser, as the recorded
			// AndroidJavaObject calls show.
			Assert.Single(EtceteraAndroid.savedImages);
			Assert.Equal("Saved", GameObject.Find("CRButton/Label").GetComponent<UILabel>().text);
			RoundTests.Touch("ShareButton");
			Assert.Contains("android.content.Intent.setAction(android.content.Intent.ACTION_SEND)", AndroidJavaObject.Calls);
			Assert.Contains("java.io.File.new(" + _screenshot + ")", AndroidJavaObject.Calls);
			Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent.createChooser)", AndroidJavaObject.Calls);
			RoundTests.Touch("NoButton");
			Engine.RunSeconds(2f);
			Assert.Equal(0, Singleton<PopupManager>.Instance.openPopupCount);
			Assert.Empty(Engine.Errors);
		}

		// NEXT waits while sharing; a second share shows the screenshot already taken; the gallery refuses a missing file
		[Fact]
		public void ASecondShareReusesTheScreenshotAndNextWaitsForTheShare() {
			_ReachSummary();
			RoundTests.Touch("BtnShare");
			Engine.RunSeconds(2f);
			RoundTests.Touch("BtnNext");
			Engine.RunSeconds(2f);
			// NEXT is refused while the Share popup is open; the state stays BASK until NoButton
			// closes it.
			Assert.Equal("BASK", _State());
			RoundTests.Touch("NoButton");
			Engine.RunSeconds(2f);

			// With the file deleted, a second share still opens the popup but writes no new
			// screenshot, and CRButton is disabled and saves nothing.
			File.Delete(_screenshot);
			RoundTests.Touch("BtnShare");
			Engine.RunSeconds(2f);
			Assert.Equal("Share", Singleton<PopupManager>.Instance.topPopupName);
			Assert.False(File.Exists(_screenshot));
			RoundTests.Touch("CRButton");
			Assert.Empty(EtceteraAndroid.savedImages);
			Assert.False(GameObject.Find("CRButton").GetComponent<UIButton>().isEnabled);
			RoundTests.Touch("NoButton");
			Engine.RunSeconds(2f);

			RoundTests.Touch("BtnNext");
			Engine.RunSeconds(2f);
			Assert.Equal("MAIN", _State());
			// From MAIN a share request opens no popup.
			Singleton<EventManager>.Instance.DispatchEvent(new MenuEvent(MenuEvent.SHARE_REQUEST));
			Engine.RunSeconds(2f);
			Assert.Equal(0, Singleton<PopupManager>.Instance.openPopupCount);
		}
	}
}
