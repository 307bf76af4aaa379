/*
 * Checks the mission sets of worlds 1 to 5 and completes missions through their variables. A
 * scripted round reaches a checkpoint, the mission's star raises WORLD_1's level, and the level-up
 * leads on to WORLD_2. It also checks that a mission done before the game was left is finished
 * only after the next start's tap, and which popup world 5's levels open.
 * _RoundReachingACheckpoint drives a round from Start to the summary's Next button; _Events
 * collects event types in the order they arrive.
 */
using System.Collections.Generic;
using UnityEngine;
using WB.Missions;
using Xunit;

namespace Game.Tests {
	public class MissionsTests : GameTest {
		[Fact]
		public void TheMissionsRegisterWithTheirWorldAndATargetCompletesOnItsVar() {
			Boot();
			MissionManager missions = Singleton<MissionManager>.Instance;
			int count = 0;
			Mission reachCheckpoint = null;
			Mission coinsBeforeCheckpoint = null;
			// Only worlds 1 to 5 are expected to have mission sets, 65 missions in all; WORLD_6
			// has none.
			for(int w = 1; w <= 5; w++) {
				foreach(Mission mission in missions.GetMissionSetForWorld("WORLD_" + w).missions) {
					Assert.Equal("WORLD_" + w, mission.worldName);
					if(mission.id == "REACH_CHECKPOINT_LEVEL01") {
						reachCheckpoint = mission;
					}
					if(mission.id == "EARN_COINS_IN_GAME_BEFORE_CHECKPOINT") {
						coinsBeforeCheckpoint = mission;
					}
					count++;
				}
			}
			Assert.Equal(65, count);
			Assert.Null(missions.GetMissionSetForWorld("WORLD_6"));

			// VarMissionTarget("Checkpoints", { 1, 1 }) of WORLD_1
			Assert.False(reachCheckpoint.isCompleted());
			// Checkpoints reaching 1 completes REACH_CHECKPOINT_LEVEL01.
			Singleton<VarManager>.Instance.SetVar<int>("Checkpoints", 1);
			Assert.True(reachCheckpoint.isCompleted());

			// the coins of WORLD_3 count only before the first checkpoint
			Singleton<VarManager>.Instance.SetVar<int>("CoinsEarned", 250);
			Assert.False(coinsBeforeCheckpoint.isCompleted());
			Singleton<VarManager>.Instance.SetVar<int>("Checkpoints", 0);
			Assert.True(coinsBeforeCheckpoint.isCompleted());
			Assert.Empty(Engine.Errors);
		}

		private static int _Int(string name) {
			return Singleton<VarManager>.Instance.GetVar<int>(name);
		}

		/// <summary>
		/// One list for all the given types, in the order the events are dispatched.
		/// </summary>
		private static List<string> _Events(params string[] types) {
			List<string> seen = new List<string>();
			foreach(string type in types) {
				Singleton<EventManager>.Instance.AddEventListener(type, delegate(BaseEvent e) { seen.Add(e.type); });
			}
			return seen;
		}

		// a round as a player plays it: bricks sent straight down up to the first checkpoint, then pushed past the
		// tower (a tap goes past an enemy's word) until the summary, whose Next button leads on once it is read
		private static void _RoundReachingACheckpoint() {
			RoundTests.Touch("StartButton");
			// At most 60 downward drops, each followed by a second of play, until the first
			// checkpoint.
			for(int i = 0; i < 60 && _Int("Checkpoints") < 1; i++) {
				RoundTests.Drag(0, -300);
				Engine.RunSeconds(1);
			}
			// Reaching the checkpoint completes exactly one mission.
			Assert.Equal(1, _Int("MissionsCompleted"));
			Engine.RunSeconds(1);
			// The notification's text must not contain a % sign.
			Assert.DoesNotContain("%", GameObject.Find("AchievementNotification/Label").GetComponent<UILabel>().text);
			// Up to 200 tries: the drag of 800 pushes the brick sideways past the tower so it
			// misses, until the round reaches BASK.
			for(int i = 0; i < 200 && Singleton<StateManager>.Instance.state != "BASK"; i++) {
				WorldSelectTests._Tap();
				RoundTests.Drag(800, 0);
				RoundTests.Drag(0, -300);
				Engine.RunSeconds(1);
			}
			// Waits for the summary to be shown before Next is pressed.
			Engine.RunSeconds(3);
			RoundTests.Touch("BtnNext");
			Engine.RunSeconds(1);
		}

		[Fact]
		public void AMissionDoneInARoundEarnsItsStarAndTheLevelsFifthStarUnlocksTheNextWorld() {
			// Four bricks earned already, so the one this round earns is the fifth.
			RoundTests.ReturningPlayer(dataPath, "WORLD_1BricksEarned:int:4");
			Boot();
			WorldSelectTests._Tap();
			Assert.Equal("REACH_CHECKPOINT_LEVEL01", Singleton<VarManager>.Instance.GetVar<string>("WORLD_1ActiveMission2"));
			List<string> seen = _Events(MissionEvent.COMPLETED, MissionEvent.STAR_EARNED, GameEvent.STAR_SHOWN,
				GameEvent.WORLD_LEVEL_COMPLETED, GameEvent.LEVEL_UP_COMPLETED, GameEvent.WORLD_UNLOCK_SHOWN);

			_RoundReachingACheckpoint();
			Assert.Equal("MISSION_UPDATE", Singleton<StateManager>.Instance.state);
			int coins = _Int("Coins");
			Engine.RunSeconds(6);
			Assert.Equal(5, _Int("WORLD_1BricksEarned"));
			Assert.Equal(1, _Int("BricksEarned"));
			Assert.Equal(1, _Int("WORLD_1"));
			// The level-up pays 2500 coins.
			Assert.Equal(coins + 2500, _Int("Coins"));
			Assert.Equal("LevelUp", Singleton<PopupManager>.Instance.topPopupName);

			Engine.RunSeconds(3);
			RoundTests.Touch("LevelUp/NextButton");
			Engine.RunSeconds(10);
			// After the level-up, the second mission slot holds the next mission.
			Assert.Equal("REACH_CHECKPOINT_NO_DROP_LEVEL01", Singleton<VarManager>.Instance.GetVar<string>("WORLD_1ActiveMission2"));
			Assert.Equal("MAIN", Singleton<StateManager>.Instance.state);
			Assert.Equal("WORLD_2", Singleton<VarManager>.Instance.GetVar<string>("SelectedWorld"));
			Assert.Equal(new string[] { MissionEvent.COMPLETED, MissionEvent.STAR_EARNED, GameEvent.STAR_SHOWN,
				GameEvent.WORLD_LEVEL_COMPLETED, GameEvent.LEVEL_UP_COMPLETED, GameEvent.WORLD_UNLOCK_SHOWN }, seen);
			Assert.Empty(Engine.Errors);
		}
	
		[Fact]
		public void AMissionDoneBeforeTheGameWasLeftWaitsForTheNextStartsTap() {
			RoundTests.ReturningPlayer(dataPath, "");
			Boot();
			// The checkpoint is reached before Reset; the next start must find it in the save and
			// hold the mission until the title tap.
			Singleton<VarManager>.Instance.SetVar<int>("Checkpoints", 1);
			Engine.Reset();
			Boot();
			Assert.True(Singleton<MissionManager>.Instance.hasMissionsToFinish);
			WorldSelectTests._Tap();
			Assert.Equal("MISSION_UPDATE", Singleton<StateManager>.Instance.state);
			Engine.RunSeconds(6);
			Assert.Equal("MAIN", Singleton<StateManager>.Instance.state);
			// Finishing the held mission earns WORLD_1's first brick.
			Assert.Equal(1, _Int("WORLD_1BricksEarned"));
		}

		[Fact]
		public void TheLastWorldsFirstLevelAndTheVeryLastLevelOpenTheirOwnPopups() {
			// Pass 1 takes world 5 from level 0 to 1, and pass 2 from level 1 to 2, with the other
			// worlds at the same level.
			foreach(int otherWorldsLevel in new int[] { 1, 2 }) {
				Engine.Reset();
				RoundTests.ReturningPlayer(dataPath, "");
				Boot();
				for(int w = 1; w <= 4; w++) {
					Singleton<VarManager>.Instance.SetVar<int>("WORLD_" + w, otherWorldsLevel);
				}
				Singleton<WorldManager>.Instance.SelectWorldByName("WORLD_5");
				Singleton<VarManager>.Instance.SetVar<int>("WORLD_5", otherWorldsLevel - 1);
				// 10 bricks earned reach level 1 and 15 reach level 2; the popups pay 15000 and
				// 25000 coins.
				Singleton<VarManager>.Instance.SetVar<int>("WORLD_5BricksEarned", otherWorldsLevel == 1 ? 10 : 15);
				Engine.RunSeconds(1);
				Assert.Equal(otherWorldsLevel == 1 ? "LastLevelUp" : "FinalLevelUp", Singleton<PopupManager>.Instance.topPopupName);
				Assert.Equal(otherWorldsLevel, _Int("WORLD_5"));
				Assert.Equal(otherWorldsLevel == 1 ? 15000 : 25000, _Int("Coins"));
			}
			Assert.Empty(Engine.Errors);
		}
	}
}
