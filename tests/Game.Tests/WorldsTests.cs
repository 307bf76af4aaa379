/*
 * Verifies that levelling the first world once unlocks the second, raises its Completed event and
 * stores level 1, while the third world stays locked.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class WorldsTests : GameTest {
		[Fact]
		public void TheSecondWorldUnlocksOnceTheFirstReachesLevelOne() {
			Boot();
			World world1 = Singleton<WorldManager>.Instance.GetWorldByName("WORLD_1");
			World world2 = Singleton<WorldManager>.Instance.GetWorldByName("WORLD_2");
			bool completed = false;
			// Subscribed before DoLevelUp so that the completion raised during the level-up is
			// caught.
			world2.Completed += delegate(Objective o) { completed = true; };
			Assert.True(world1.unlocked);
			Assert.False(world2.unlocked);

			world1.DoLevelUp();
			Assert.Equal(1, Singleton<VarManager>.Instance.GetVar<int>("WORLD_1"));
			Assert.True(world2.unlocked);
			Assert.True(completed);
			Assert.False(Singleton<WorldManager>.Instance.GetWorldByName("WORLD_3").unlocked);
			Assert.Empty(Engine.Errors);
		}
	}
}
