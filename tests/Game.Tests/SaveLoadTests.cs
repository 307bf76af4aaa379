using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	/// <summary>Progress is saved on its save events and is back at the next start; an unreadable save starts fresh.</summary>
	public class SaveLoadTests : GameTest {
		private static VarManager _vars {
			get { return Singleton<VarManager>.Instance; }
		}

		// a round from the Start button: one brick down onto the floor, the next ones past the tower, the roof,
		// then the summary's Next button, and back in MAIN (through the missions' update if one was done)
		internal static void _PlayRound() {
			RoundTests.Touch("StartButton");
			Engine.RunSeconds(1f);
			RoundTests.Drag(0, -300);
			Engine.RunSeconds(1f);
			// Bounded at 60 drops, so a round that never reaches BASK cannot loop forever.
			for(int i = 0; i < 60 && Singleton<StateManager>.Instance.state != "BASK"; i++) {
				// Only in GAME is the brick pushed aside; in any other state, such as the roof's,
				// it is dropped straight.
				if(Singleton<StateManager>.Instance.state == "GAME") {
					RoundTests.Drag(600, 0);
				}
				RoundTests.Drag(0, -300);
				Engine.RunSeconds(1f);
			}
			Engine.RunSeconds(2f);
			RoundTests.Touch("BtnNext");
			// Up to 30 seconds for the summary to give way to MAIN, since the missions' update may
			// hold it up.
			for(int i = 0; i < 30 && Singleton<StateManager>.Instance.state != "MAIN"; i++) {
				Engine.RunSeconds(1f);
			}
			Engine.RunSeconds(1f);
		}

		// the world's three missions on offer (their slots are drawn again at each start)
		private static List<string> _ActiveMissions() {
			List<string> missions = new List<string>();
			for(int i = 1; i <= 3; i++) {
				missions.Add(_vars.GetVar<string>("WORLD_1ActiveMission" + i));
			}
			// Sorted, so only which missions are on offer matters and not their slot order.
			missions.Sort();
			return missions;
		}

		[Fact]
		public void ARoundAPurchaseAndTheSelectedWorldAreBackAfterARestart() {
			// the round is the third one that a mission asks for
			RoundTests.ReturningPlayer(dataPath, "Coins:int:1200 WORLD_1GamesPlayed_Total:float:2 PLAY_TOTAL_GAMES_LEVEL01WORLD_1GamesPlayed_Total:float:0");
			Boot();
			WorldSelectTests._Tap();
			_PlayRound();
			Assert.Equal(1, _vars.GetVar<int>("WORLD_1BricksEarned"));
			int coins = _vars.GetVar<int>("Coins");
			Assert.True(coins > 1200);

			WorldSelectTests._Click("ShopButton");
			Engine.RunSeconds(1f);
			foreach(ShopListItemRenderer item in Object.FindObjectsOfType<ShopListItemRenderer>()) {
				if(item.shopItem.varName == "UpgradableHealth") {
					WorldSelectTests._Click(item.name);
				}
			}
			WorldSelectTests._Click("BtnBuy");
			WorldSelectTests._Click("BtnBack");
			Engine.RunSeconds(1f);
			// A left swipe selects WORLD_2, and the save must keep that choice.
			FingerGestures.Swipe(FingerGestures.SwipeDirection.Left);
			Engine.RunSeconds(1f);
			string[] names = { "Coins", "UpgradableHealth", "SelectedWorld", "WORLD_1BricksEarned", "WORLD_1GamesPlayed_Total", "WORLD_1Score_MaxOverall" };
			object[] before = new object[names.Length];
			for(int i = 0; i < names.Length; i++) {
				before[i] = _vars.GetVarGeneric(names[i]);
			}
			List<string> missions = _ActiveMissions();
			// The last name, Score_MaxOverall, is left out here: its value depends on the round,
			// and only its survival of the restart is checked below.
			Assert.Equal(new object[] { coins - 1000, 1, "WORLD_2", 1, 3f }, new object[] { before[0], before[1], before[2], before[3], before[4] });

			// From here on every compared value must come back from the save file.
			Engine.Reset();
			Boot();
			for(int i = 0; i < names.Length; i++) {
				Assert.Equal(before[i], _vars.GetVarGeneric(names[i]));
			}
			Assert.Equal(missions, _ActiveMissions());
			Assert.Equal("", _vars.GetVar<string>("RESTORED_SAVE_DATA_WORLD_UNLOCK"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void AnUnreadableSaveStartsFreshAndIsReplaced() {
			string path = new SaveFile().path;
			// The save is cut off inside an element, so it is not well-formed XML.
			File.WriteAllText(path, "<SaveData><Var name=\"Coins\" type=\"int\">12");
			Boot();
			// Nothing is taken from the broken file: Coins is 0 and the first-start quality prompt
			// is up.
			Assert.Equal(0, _vars.GetVar<int>("Coins"));
			Assert.Equal("SetQuality", Singleton<PopupManager>.Instance.topPopupName);

			WorldSelectTests._Click("HighButton");
			// Answering the prompt writes a new save that reads back.
			Assert.True(new SaveFile().Read());
			Assert.Empty(Engine.Errors);
		}
	}
}
