using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests {
	/// <summary>Each test starts from a reset engine and an empty data folder.</summary>
	public abstract class GameTest : IDisposable {
		protected readonly string dataPath;

		protected GameTest() {
			// A fresh folder for every test, so no save carries over from one test to the next.
			dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dataPath);
			// Points the game's data path at this test's folder.
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
			Engine.Reset();
		}

		/// <summary>Starts the game as Unity does: scene "Preloader", then frames until the title screen.</summary>
		protected void Boot() {
			Engine.LoadScene("Preloader");
			// Three seconds of frames are enough to reach the title screen.
			Engine.RunSeconds(3f);
		}

		public void Dispose() {
			Engine.Reset();
			try {
				// A folder that cannot be deleted is left behind rather than failing the test.
				Directory.Delete(dataPath, true);
			}
			catch(IOException) {
			}
		}
	}
}
