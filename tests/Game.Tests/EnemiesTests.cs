using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	/// <summary>At the event height an enemy is picked (introductions first, never the one the staff prohibits), introduces itself, casts its spell and leaves.</summary>
	public class EnemiesTests : GameTest {
		private static VarManager _vars {
			get { return Singleton<VarManager>.Instance; }
		}

		private readonly List<string> _events = new List<string>();

		private void _Record(BaseEvent evt) {
			_events.Add(evt.type + " " + evt.data);
		}

		// a returning player who has met the first enemy starts a round of a later world
		private void _StartRound(string world, string moreVars) {
			// EnemyLarge_End_Count_Total of 1 marks the first enemy as already met.
			RoundTests.ReturningPlayer(dataPath, "TUTORIAL_PETRIFY_MAGIC:bool:True TUTORIAL_GOLDEN_MAGIC:bool:True WORLD_1:int:1 WORLD_2:int:1 "
				+ "WORLD_2UnlockShown:bool:True WORLD_3UnlockShown:bool:True EnemyLarge_End_Count_Total:float:1 SelectedWorld:string:" + world + " " + moreVars);
			Boot();
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.INGAME_EVENT_STARTED, _Record);
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.INGAME_EVENT_ENDED, _Record);
			// Recorded with its data, as in "DropSpeedSpeedUp 3".
			Singleton<EventManager>.Instance.AddEventListener("DropSpeedSpeedUp", _Record);
			FingerGestures.Tap(new Vector2(320, 480));
			Engine.RunSeconds(2f);
			RoundTests.Touch("StartButton");
		}

		// bricks are dropped fast; the player taps an enemy's introduction away
		private void _PlayUntil(string eventPrefix) {
			for(int i = 0; !_events.Exists(delegate(string e) { return e.StartsWith(eventPrefix); }); i++) {
				// 400 drops of 0.3 s each, about 120 s of play, before the test fails.
				Assert.True(i < 400, "no " + eventPrefix);
				// The introduction bubble is tapped away so the round goes on.
				if(GameObject.Find("TextBubbleEnemy(Clone)") != null) {
					FingerGestures.Tap(new Vector2(600, 900));
				}
				RoundTests.Drag(0, -300);
				Engine.RunSeconds(0.3f);
			}
		}

		[Fact]
		public void TheSpeedUpEnemyIntroducesItselfSpeedsTheBricksUpAndLeaves() {
			_StartRound("WORLD_2", "");
			_PlayUntil(GameEvent.INGAME_EVENT_STARTED + " EnemySpeedUp");
			// The speed-up enemy comes only at a Height of 19 or more.
			Assert.True(_vars.GetVar<float>("Height") >= 19f);
			_PlayUntil(GameEvent.INGAME_EVENT_ENDED + " EnemySpeedUp_End");

			Assert.True(_vars.GetVar<bool>("EnemySpeedUpINTRODUCTION_SHOWN"));
			Assert.Contains("DropSpeedSpeedUp 3", _events);
			// DropSpeedSpeedUp is back at 0 once the enemy has left.
			Assert.Equal(0f, _vars.GetVar<float>("DropSpeedSpeedUp"));
			Assert.Equal(1f, _vars.GetVar<float>("EnemySpeedUp_End_Count_Total"));
			Assert.Empty(Engine.Errors);
		}

		// the third world's speed-up enemy is often survived but not yet introduced; the ice enemy is rarely survived but introduced
		[Theory]
		[InlineData("STAFF_DEFAULT", "EnemySpeedUp")]
		[InlineData("STAFF_OF_THE_FLASH", "EnemyIce")]
		public void AnEnemyNotYetIntroducedComesFirstUnlessTheStaffProhibitsIt(string staff, string firstEnemy) {
			// The speed-up enemy has been survived 20 times but never introduced; the ice enemy
			// has been introduced and survived twice.
			_StartRound("WORLD_3", "EnemySpeedUp_End_Count_Total:float:20 EnemyIce_End_Count_Total:float:2 EnemyIceINTRODUCTION_SHOWN:bool:True SelectedStaff:string:" + staff);
			_PlayUntil(GameEvent.INGAME_EVENT_STARTED);
			// Only the first INGAME_EVENT_STARTED counts, because no event can end before one has
			// started.
			Assert.Equal(GameEvent.INGAME_EVENT_STARTED + " " + firstEnemy, _events[0]);
		}
	}
}
