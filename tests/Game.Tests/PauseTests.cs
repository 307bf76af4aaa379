/*
 * Plays a round with one brick placed and checks pausing with the back key or the pause button.
 * Pausing freezes time; resuming lets the brick fall again; restarting starts a fresh round with
 * coins kept; quitting returns to the menu. The back key pressed in the menu requests the
 * application to quit.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class PauseTests : GameTest {
		private static VarManager _vars {
			get { return Singleton<VarManager>.Instance; }
		}

		private static string _state {
			get { return Singleton<StateManager>.Instance.state; }
		}

		// the back key; it does nothing while the curtain of a popup is closed
		private static void _Key(KeyCode key) {
			// Step lets the game read the key press, and the 2 s let any popup's curtain finish.
			Input.SetKeyDown(key);
			Engine.Step();
			Engine.RunSeconds(2f);
		}

		// a round with one brick placed and the next one falling
		private void _Round() {
			// 100 coins are saved so that restart and quit can be checked to leave them unchanged.
			RoundTests.ReturningPlayer(dataPath, "Coins:int:100");
			Boot();
			FingerGestures.Tap(new Vector2(320, 480));
			Engine.RunSeconds(2f);
			RoundTests.Touch("StartButton");
			while(_vars.GetVar<int>("BricksInTower") < 1) {
				RoundTests.Drag(0, -300);
				Engine.RunSeconds(1f);
			}
			Engine.RunSeconds(1f);
		}

		[Fact]
		public void PauseResumeRestartAndQuit() {
			_Round();
			Assert.Equal("GAME", _state);

			_Key(KeyCode.Escape);
			Assert.Equal("PAUSE", _state);
			// A timeScale of 0 keeps the falling brick in place for the second that follows.
			Assert.Equal(0f, Time.timeScale);
			Assert.NotNull(GameObject.Find("Pause/Table"));
			Brick brick = Singleton<BrickManager>.Instance.currentBrick;
			float y = brick.transform.position.y;
			Engine.RunSeconds(1f);
			Assert.Equal(y, brick.transform.position.y);

			RoundTests.Touch("BtnResume");
			Engine.RunSeconds(1f);
			Assert.Equal("GAME", _state);
			Assert.Equal(1f, Time.timeScale);
			Assert.True(brick.transform.position.y < y);
			Assert.Null(GameObject.Find("Pause"));

			RoundTests.Touch("PauseButton");
			Engine.RunSeconds(1f);
			RoundTests.Touch("BtnRestart");
			Engine.RunSeconds(1f);
			RoundTests.Touch("ButtonYes");
			Engine.RunSeconds(2f);
			Assert.Equal("INTRO", _state);
			Assert.Equal(1f, Time.timeScale);
			// The restart keeps the coins but empties the tower and sets Health back to 3.
			Assert.Equal(100, _vars.GetVar<int>("Coins"));
			Assert.Equal(0, _vars.GetVar<int>("BricksInTower"));
			Assert.Equal(3, _vars.GetVar<int>("Health"));

			_Key(KeyCode.Escape);
			RoundTests.Touch("BtnQuit");
			Engine.RunSeconds(1f);
			RoundTests.Touch("ButtonYes");
			Engine.RunSeconds(2f);
			Assert.Equal("MAIN", _state);
			Assert.Equal(100, _vars.GetVar<int>("Coins"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void TheBackKeyResumesAPausedRoundAndQuitsFromTheMenu() {
			_Round();
			_Key(KeyCode.Escape);
			// The second back key resumes the paused round.
			_Key(KeyCode.Escape);
			Assert.Equal("GAME", _state);
			Assert.False(Singleton<GameManager>.Instance.paused);

			RoundTests.Touch("PauseButton");
			Engine.RunSeconds(1f);
			RoundTests.Touch("BtnQuit");
			Engine.RunSeconds(1f);
			// Answering No returns to the pause menu.
			RoundTests.Touch("ButtonNo");
			Engine.RunSeconds(1f);
			Assert.Equal("PAUSE", _state);

			RoundTests.Touch("BtnQuit");
			Engine.RunSeconds(1f);
			RoundTests.Touch("ButtonYes");
			Engine.RunSeconds(2f);
			// Quitting from the pause menu leads to the main menu, not out of the application;
			// only the back key pressed there requests quit.
			Assert.False(Engine.QuitRequested);
			Input.SetKeyDown(KeyCode.Escape);
			Engine.Step();
			Assert.True(Engine.QuitRequested);
			Assert.Empty(Engine.Errors);
		}
	}
}
