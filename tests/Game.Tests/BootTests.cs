/*
 * Boots twice, the second time from the save the first boot wrote, and each time expects the title
 * screen, no errors and WORLD_1 selected.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class BootTests : GameTest {
		[Fact]
		public void BootsToTheTitleScreenAndAgainFromItsSave() {
			for(int start = 0; start < 2; start++) {
				// Reset clears the engine but leaves dataPath alone, so the second pass loads the
				// SaveData.xml written by the first.
				Engine.Reset();
				Boot();
				Assert.Empty(Engine.Errors);
				Assert.Equal("START", Singleton<StateManager>.Instance.state);
				DriftingMessagePanel title = (DriftingMessagePanel)Object.FindObjectOfType(typeof(DriftingMessagePanel));
				Assert.NotNull(title);
				Assert.Equal("Tap to", title.message1Label.text);
				Assert.Equal("WORLD_1", Singleton<VarManager>.Instance.GetVar<string>("SelectedWorld"));
			}
			Assert.True(System.IO.File.Exists(System.IO.Path.Combine(dataPath, "SaveData.xml")));
		}
	}
}
