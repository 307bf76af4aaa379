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
			for(int w = 1; w <= 5; w++) {
				foreach(Mission mission in missions.GetMissionSetForWorld("WORLD_" + w).missions) {
					Assert.Equal("WORLD_" + w, mission.worldName);
					if(mission.id == "REACH_CHECKPOINT_LEVEL01") {
						reachCheckpoint = mission;
					}
					count++;
				}
			}
			Assert.Equal(65, count);
			Assert.Null(missions.GetMissionSetForWorld("WORLD_6"));

			// VarMissionTarget("Checkpoints", { 1, 1 }) of WORLD_1
			Assert.False(reachCheckpoint.isCompleted());
			Singleton<VarManager>.Instance.SetVar<int>("Checkpoints", 1);
			Assert.True(reachCheckpoint.isCompleted());
			Assert.Empty(Engine.Errors);
		}
	}
}
