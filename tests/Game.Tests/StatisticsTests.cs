using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class StatisticsTests : GameTest {
		private static float _Stat(string varName) {
			return Singleton<VarManager>.Instance.GetVar<float>(varName);
		}

		private static void _Round(int rotates, float height) {
			EventManager events = Singleton<EventManager>.Instance;
			events.DispatchEvent(new GameEvent(GameEvent.START_GAME));
			for(int i = 0; i < rotates; i++) {
				events.DispatchEvent(new GameEvent(GameEvent.ROTATE));
			}
			Singleton<VarManager>.Instance.SetVar<float>("Height", height);
			events.DispatchEvent(new GameEvent(GameEvent.END_GAME));
		}

		[Fact]
		public void ARoundUpdatesInGameTotalAndBestValues() {
			Boot();
			_Round(3, 10f);
			Assert.Equal(3, Singleton<VarManager>.Instance.GetVar<int>("Rotates"));
			Assert.Equal(3f, _Stat("Rotates_Total"));
			Assert.Equal(3f, _Stat("Rotates_MaxOverall"));
			float score = _Stat("Score_MaxInGame");
			Assert.True(score > 0f);
			Assert.Equal(score, _Stat("Score_MaxOverall"));
			Assert.Equal(score, _Stat("WORLD_1Score_MaxOverall"));
			Assert.Equal(score, _Stat("Score_NewMaxOverall"));

			_Round(1, 5f);
			Assert.Equal(1, Singleton<VarManager>.Instance.GetVar<int>("Rotates"));
			Assert.Equal(4f, _Stat("Rotates_Total"));
			Assert.Equal(3f, _Stat("Rotates_MaxOverall"));
			Assert.Equal(score, _Stat("Score_MaxOverall"));
			Assert.Equal(0f, _Stat("Score_NewMaxOverall"));
			Assert.True(_Stat("Score_Total") > score);
			Assert.Empty(Engine.Errors);
		}
	}
}
