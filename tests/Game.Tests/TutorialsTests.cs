using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class TutorialsTests : GameTest {
		private static string _State() {
			return Singleton<StateManager>.Instance.state;
		}

		private static void _Tap() {
			// Each tap is followed by 1.5 seconds, so the next one is handled on its own.
			FingerGestures.Tap(new Vector2(320, 800));
			Engine.RunSeconds(1.5f);
		}

		private static void _Drag(float dx, float dy) {
			FingerGestures.Drag(new Vector2(dx, dy));
			Engine.RunSeconds(1f);
		}

		// one frame of an arrow key, as the host gives it: InputManager reads it through the axes
		private static void _Key(KeyCode key) {
			Input.SetKeyDown(key);
			Engine.RunSeconds(1f);
		}

		private static Brick _Brick() {
			return Singleton<BrickManager>.Instance.currentBrick;
		}

		// a touch on an NGUI button, as the host gives it
		private static void _Click(string name) {
			GameObject button = GameObject.Find(name);
			button.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			button.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			Engine.Step();
		}

		[Fact]
		public void ControlsTutorialWaitsOnEachMoveThenIsSkippedLater() {
			Boot();
			// Answers the first-start quality prompt; no save holds TUTORIAL_CONTROLS, so the tap
			// below starts it.
			_Click("HighButton");
			_Tap();
			Assert.Equal("INTRO", _State());
			Assert.Equal("TUTORIAL_CONTROLS", Singleton<TutorialsManager>.Instance.currentTutorial.id);
			Engine.RunSeconds(2f);
			// No %ID% in the bubble, so every id it shows exists in the language.
			Assert.DoesNotContain("%", Object.FindObjectOfType<TextBubble>().textLabels[1].text);
			// Three panels are tapped through, and no brick exists until the last one.
			for(int panel = 0; panel < 3; panel++) {
				Assert.Null(_Brick());
				_Tap();
			}
			// the wizard spawns a brick that floats until it was moved both ways, rotated twice and sent down
			Engine.RunSeconds(2f);
			Vector3 spawned = _Brick().transform.position;
			// Five seconds with no input, and the brick must not move.
			Engine.RunSeconds(5f);
			Assert.Equal(spawned, _Brick().transform.position);
			_Drag(-100, 0);
			_Key(KeyCode.RightArrow);
			_Tap();
			_Key(KeyCode.UpArrow);
			// Both the tap and the up key rotate, giving 2.
			Assert.Equal(2, Singleton<VarManager>.Instance.GetVar<int>("Rotates"));
			Engine.RunSeconds(5f);
			// Every move but the drop is done, and the brick still floats.
			Assert.Equal(spawned.y, _Brick().transform.position.y);
			_Drag(0, -100);
			Engine.RunSeconds(8f);
			Assert.Null(_Brick());
			_Tap();
			// bricks fall again; the tutorial goes on when one falls off the tower
			Engine.RunSeconds(3f);
			// Pushed far to the side so the brick falls off the tower.
			_Drag(-800, 0);
			_Drag(0, -100);
			Engine.RunSeconds(16f);
			Assert.Equal("INTRO", _State());
			// the tutorial's health is off: the fallen brick cost no life
			Assert.Equal(Singleton<SettingsManager>.Instance.startHealth, Singleton<VarManager>.Instance.GetVar<int>("Health"));
			_Tap();
			_Tap();
			Engine.RunSeconds(3f);

			Assert.Equal("GAME", _State());
			Assert.True(Singleton<VarManager>.Instance.GetVar<bool>("TUTORIAL_CONTROLS"));
			// The finished tutorial is in the save at once.
			Assert.Contains("<Var name=\"TUTORIAL_CONTROLS\" type=\"bool\">True</Var>", File.ReadAllText(Path.Combine(dataPath, "SaveData.xml")));
			Assert.Empty(Engine.Errors);

			Engine.Reset();
			Boot();
			// No quality button is touched here: the prompt's flag was saved before the reset.
			_Tap();
			Assert.Equal("MAIN", _State());
			// The saved flag skips the controls tutorial, so the tap goes to MAIN.
			Assert.NotEqual("TUTORIAL_CONTROLS", Singleton<TutorialsManager>.Instance.currentTutorial.id);
		}

		[Fact]
		public void WorldTutorialUnlocksItsPowerUpOnceThePlayerCastsIt() {
			Boot();
			_Click("HighButton");
			// a save where the controls are learnt and WORLD_1 has reached level 1: WORLD_2 is open
			Singleton<VarManager>.Instance.SetVar<bool>("TUTORIAL_CONTROLS", true);
			Singleton<VarManager>.Instance.SetVar<int>("WORLD_1", 1);
			_Tap();
			// Five seconds for the menu to move to WORLD_2, which WORLD_1's level 1 opened.
			Engine.RunSeconds(5f);
			Assert.Equal("WORLD_2", Singleton<VarManager>.Instance.GetVar<string>("SelectedWorld"));
			_Click("StartButton");
			Engine.RunSeconds(3f);
			Assert.Equal("TUTORIAL_PETRIFY_MAGIC", Singleton<TutorialsManager>.Instance.currentTutorial.id);
			Assert.Equal(-1, Singleton<VarManager>.Instance.GetVar<int>("UpgradableStabilize"));
			_Tap();

			// the power-up floats by until the player taps it, then waits to be cast from its button
			Engine.RunSeconds(3f);
			GameObject floating = GameObject.Find("floatingPowerUpButton");
			// The floating button is tapped where the main camera shows it on screen.
			FingerGestures.Tap(Camera.main.WorldToScreenPoint(floating.transform.position));
			Engine.RunSeconds(3f);
			float floatingY = _Brick().transform.position.y;
			Engine.RunSeconds(3f);
			// While the power-up waits to be cast, the brick holds still.
			Assert.Equal(floatingY, _Brick().transform.position.y);
			_Click("StabilizeButton(Clone)");
			Engine.RunSeconds(3f);
			_Tap();
			Engine.RunSeconds(15f);

			Assert.Equal("GAME", _State());
			Assert.Equal(0, Singleton<VarManager>.Instance.GetVar<int>("UpgradableStabilize"));
			Assert.True(Singleton<VarManager>.Instance.GetVar<bool>("TUTORIAL_PETRIFY_MAGIC"));
			Assert.Empty(Engine.Errors);
		}
	}
}
