/*
 * Tests the main menu's world carousel. Swipes change SelectedWorld, SelectedHouse and the world
 * index, and StartButton begins a round only for an unlocked world. The title, and the text beside
 * it, reflect the lock and the missions. Saves are written with RoundTests.ReturningPlayer before
 * Boot, and _Tap and _Click are also used by the save tests.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class WorldSelectTests : GameTest {
		private static string _State() {
			return Singleton<StateManager>.Instance.state;
		}

		private static string _Var(string name) {
			// GetVarGeneric gives the var as an object, and ToString makes bools compare as "True"
			// or "False".
			return Singleton<VarManager>.Instance.GetVarGeneric(name).ToString();
		}

		internal static void _Tap() {
			FingerGestures.Tap(new Vector2(320, 480));
			// Only a single step follows the tap, whereas _Swipe runs a full second.
			Engine.Step();
		}

		private static void _Swipe(FingerGestures.SwipeDirection direction) {
			FingerGestures.Swipe(direction);
			Engine.RunSeconds(1);
		}

		// the text of a list item's label
		private static string _Text(Component item) {
			return item.GetComponentInChildren<UILabel>().text;
		}

		// a touch on an NGUI button, as the host gives it
		internal static void _Click(string name) {
			RoundTests.Touch(name);
		}

		[Fact]
		public void TapSwipeBothWaysAndStartAWorld() {
			RoundTests.ReturningPlayer(dataPath, "");
			Boot();
			_Tap();
			Assert.Equal("MAIN", _State());

			// A left swipe moves to index 1: WORLD_2 with the CASTLE house, and the house
			// container moves to x -40.
			_Swipe(FingerGestures.SwipeDirection.Left);
			Assert.Equal("WORLD_2", _Var("SelectedWorld"));
			Assert.Equal("CASTLE", _Var("SelectedHouse"));
			Assert.Equal(1f, Singleton<WorldSelectManager>.Instance.worldIndex);
			Assert.Equal(-40f, GameObject.Find("GameWorld/Floor/HouseContainer").transform.localPosition.x);

			// WORLD_2 is locked: it can be seen, not started; its list's title and text say so
			Transform list = Object.FindObjectOfType<ColoredTextItemRenderer>().transform.parent;
			Assert.Equal(LanguageManager.Gets("WORLD_LOCKED"), _Text(list.GetComponentInChildren<WorldTitleRenderer>()));
			Assert.Equal("Complete " + LanguageManager.Gets("WORLD_1") + " to unlock " + LanguageManager.Gets("WORLD_2") + ".", _Text(list.GetComponentInChildren<ColoredTextItemRenderer>()));
			// Start on a locked world leaves the state at MAIN.
			RoundTests.Touch("StartButton");
			Assert.Equal("MAIN", _State());

			_Swipe(FingerGestures.SwipeDirection.Right);
			Assert.Equal("WORLD_1", _Var("SelectedWorld"));
			Assert.Equal("BUNGALOW", _Var("SelectedHouse"));
			Assert.Equal(0f, Singleton<WorldSelectManager>.Instance.worldIndex);

			// Back on WORLD_1, Start enters INTRO.
			RoundTests.Touch("StartButton");
			Assert.Equal("INTRO", _State());
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void AWorldWhoseMissionsAreAllDoneSaysSoUnderItsTitle() {
			// below mission level 1 every mission counts as done
			RoundTests.ReturningPlayer(dataPath, "MissionLevel:int:0");
			Boot();
			_Tap();
			// The title reads World 1 with the localized name, and the text item under the same
			// parent says the world is completed.
			WorldTitleRenderer title = Object.FindObjectOfType<WorldTitleRenderer>();
			Assert.Equal("World 1 : " + LanguageManager.Gets("WORLD_1"), _Text(title));
			Assert.Equal("You have completed " + LanguageManager.Gets("WORLD_1") + ".", _Text(title.transform.parent.GetComponentInChildren<TextItemRenderer>()));
		}

		[Fact]
		public void TheFirstStartAsksForQualityOnceAndItsTapGoesToTheControlsTutorial() {
			Boot();
			// On a first start the SetQuality popup is open and QUALITY_POPUP_SHOWN is already
			// True. A tap while it is open leaves the state at START; only after LowButton closes
			// it does a tap lead to INTRO.
			Assert.Equal("SetQuality", Singleton<PopupManager>.Instance.topPopupName);
			Assert.Equal("True", _Var("QUALITY_POPUP_SHOWN"));
			_Tap();
			Assert.Equal("START", _State());

			RoundTests.Touch("LowButton");
			Assert.Equal(0, Singleton<PopupManager>.Instance.openPopupCount);
			Assert.Equal("False", _Var("HIGH_QUALITY"));
			_Tap();
			Assert.Equal("INTRO", _State());

			// After a restart the prompt does not open again.
			Engine.Reset();
			Boot();
			Assert.Equal(0, Singleton<PopupManager>.Instance.openPopupCount);
		}

		[Fact]
		public void ANewlyUnlockedWorldIsScrolledToAndItsUnlockShownOnce() {
			// WORLD_1's first level done: WORLD_2 unlocked, its unlock not yet shown
			RoundTests.ReturningPlayer(dataPath, "WORLD_1:int:1");
			Boot();
			int shown = 0;
			// Counts WORLD_UNLOCK_SHOWN events. The first tap scrolls to WORLD_2, and three
			// seconds later the unlock has been shown once and stored in WORLD_2UnlockShown.
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.WORLD_UNLOCK_SHOWN, delegate { shown++; });
			Assert.False(Singleton<WorldManager>.Instance.GetWorldByName("WORLD_2").unlockShown);

			_Tap();
			Assert.Equal("WORLD_2", _Var("SelectedWorld"));
			Engine.RunSeconds(3);
			Assert.Equal(1, shown);
			Assert.Equal("True", _Var("WORLD_2UnlockShown"));
			Assert.Equal("MAIN", _State());

			// Swiping away and back does not show the unlock again, and the unlocked world starts
			// a round.
			_Swipe(FingerGestures.SwipeDirection.Right);
			_Swipe(FingerGestures.SwipeDirection.Left);
			Assert.Equal(1, shown);
			RoundTests.Touch("StartButton");
			Assert.Equal("INTRO", _State());
			Assert.Empty(Engine.Errors);
		}
	}
}
