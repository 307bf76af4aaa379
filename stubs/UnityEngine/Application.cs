// Stand-in for UnityEngine.Application and SystemLanguage (Unity 4): scene loading and quitting through the Engine, a data folder, English.
using System;
using System.IO;

namespace UnityEngine {
	public enum SystemLanguage {
		Dutch = 6,
		English = 10,
		French = 14,
		German = 15,
		Italian = 21,
		Portuguese = 28,
		Spanish = 34
	}

	public sealed class Application {
		public static int targetFrameRate = -1;

		/// <summary>The folder named by GAME_DATA_PATH, else "GameData" under the working directory; made when missing.</summary>
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if(string.IsNullOrEmpty(path)) {
					path = Path.Combine(Directory.GetCurrentDirectory(), "GameData");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static SystemLanguage systemLanguage {
			get { return SystemLanguage.English; }
		}

		/// <summary>The check is there and says the build is not genuine: the game's licence check stays in force.</summary>
		public static bool genuineCheckAvailable {
			get { return true; }
		}

		public static bool genuine {
			get { return false; }
		}

		public static AsyncOperation LoadLevelAsync(string levelName) {
			return Engine.LoadSceneAsync(levelName);
		}

		public static void Quit() {
			Engine._quitAtFrameEnd = true;
		}
	}
}
