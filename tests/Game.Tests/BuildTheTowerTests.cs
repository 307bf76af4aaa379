using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	/// <summary>Bricks spawn, fall and are placed on the floor and on each other; the tower's Height rises; a brick that misses is discarded and costs a life.</summary>
	public class BuildTheTowerTests : GameTest {
		readonly List<string> _events = new List<string>();

		void _Record(BaseEvent evt) {
			_events.Add(evt.type);
		}

		void _RunUntil(string eventType, int count) {
			// Stops once count events of that type are recorded, or after 40 * 30 = 1200 steps; it
			// never fails by itself, so the asserts that follow catch a timeout.
			for(int i = 0; i < 40 * 30 && _events.FindAll(delegate(string e) { return e == eventType; }).Count < count; i++) {
				Engine.Step();
			}
		}

		[Fact]
		public void BricksStackAndAMissedBrickCostsALife() {
			Boot();
			// a returning player: the first tutorials are done
			foreach(string tutorial in new string[] { "RETURNING_USER", "TUTORIAL_CONTROLS", "TUTORIAL_MANA", "TUTORIAL_MISSIONS" }) {
				Singleton<VarManager>.Instance.SetVar<bool>(tutorial, true);
			}
			// Closes the popup on top before the tap that leaves the title screen.
			Singleton<PopupManager>.Instance._CloseTopPopup();
			Engine.RunSeconds(1f);
			FingerGestures.Tap(new Vector2(320, 480));
			Engine.RunSeconds(2f);
			Assert.Equal("MAIN", Singleton<StateManager>.Instance.state);
			foreach(string type in new string[] { GameEvent.BRICK_SPAWNED, GameEvent.BRICK_PLACED, GameEvent.BRICK_DISCARDED }) {
				// Listeners are added only once MAIN is reached, so bricks from earlier states are
				// not recorded.
				Singleton<EventManager>.Instance.AddEventListener(type, _Record);
			}

			GameObject.Find("StartButton").SendMessage("OnClick");
			Engine.RunFrames(2);
			// The round stays in INTRO until its first brick is placed.
			Assert.Equal("INTRO", Singleton<StateManager>.Instance.state);
			Assert.Equal(new string[] { GameEvent.BRICK_SPAWNED }, _events.ToArray());
			Brick first = BrickManager.Instance.currentBrick;
			float spawnY = first.transform.position.y;

			// it falls onto the floor and is placed; the next one spawns; the round is on
			_RunUntil(GameEvent.BRICK_PLACED, 1);
			Assert.True(first.placed);
			Assert.True(first.transform.position.y < spawnY - 10f);
			Engine.RunFrames(3);
			// The next brick spawns only after the first one is placed.
			Assert.Equal(new string[] { GameEvent.BRICK_SPAWNED, GameEvent.BRICK_PLACED, GameEvent.BRICK_SPAWNED }, _events.ToArray());
			Assert.Equal("GAME", Singleton<StateManager>.Instance.state);
			Assert.NotEqual(first, BrickManager.Instance.currentBrick);
			float height = Singleton<VarManager>.Instance.GetVar<float>("Height");
			// One brick on the floor already puts Height above 7.6.
			Assert.True(height > 7.6f, "one brick on the floor: " + height);

			// the second lands on the first
			_RunUntil(GameEvent.BRICK_PLACED, 2);
			Engine.RunFrames(3);
			Assert.True(Singleton<VarManager>.Instance.GetVar<float>("Height") > height + 0.5f);
			Assert.Equal(3, Singleton<VarManager>.Instance.GetVar<int>("Health"));

			// the third is steered off the floor with the right button: it misses and is discarded
			InputManager input = (InputManager)UnityEngine.Object.FindObjectOfType(typeof(InputManager));
			input.moveRightStart();
			Engine.RunSeconds(1.5f);
			input.moveRightStop();
			// Holding right for 1.5 s brings the brick to x = 8, where it misses the floor.
			Assert.Equal(8f, BrickManager.Instance.currentBrick.transform.position.x);
			_RunUntil(GameEvent.BRICK_DISCARDED, 1);
			Engine.RunFrames(3);
			Assert.Equal(2, Singleton<VarManager>.Instance.GetVar<int>("Health"));
			// Four spawns: the three bricks and the one that follows the discard.
			Assert.Equal(4, _events.FindAll(delegate(string e) { return e == GameEvent.BRICK_SPAWNED; }).Count);
			Assert.Empty(Engine.Errors);
		}
	}
}
