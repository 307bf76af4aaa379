using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	/// <summary>A round's best goes to the world's leaderboard and is listed back; a world level unlocks its achievement.</summary>
	public class LeaderboardTests : GameTest {
		private static VarManager _vars {
			get { return Singleton<VarManager>.Instance; }
		}

		// a returning player's save that has the endless world unlocked and selected
		private static void _SaveEndlessWorldPlayer() {
			SaveFile save = new SaveFile();
			foreach(string name in new string[] { "QUALITY_POPUP_SHOWN", "TUTORIAL_CONTROLS", "TUTORIAL_MANA", "TUTORIAL_MISSIONS", "TUTORIAL_ENDLESS", "TUTORIAL_GAME_COMPLETED" }) {
				save.SetVar(name, true);
			}
			for(int i = 1; i <= 5; i++) {
				// Worlds 1 to 5 are each at level 2, and the unlocks of worlds 2 to 6 have been
				// shown, so world 6 is open.
				save.SetVar("WORLD_" + i, 2);
				save.SetVar("WORLD_" + (i + 1) + "UnlockShown", true);
			}
			save.SetVar("SelectedWorld", "WORLD_6");
			save.Write();
		}

		// the rows of the endless world's leaderboard: name, score, whether it is the player's
		private static List<string> _Rows() {
			List<string> rows = new List<string>();
			foreach(LeaderboardItemRenderer row in Object.FindObjectsOfType<LeaderboardItemRenderer>()) {
				UILabel name = row.transform.Find("PlayerName").GetComponent<UILabel>();
				// The player's own row is the one whose name has a green below 0.5; the rows are
				// sorted so their order does not depend on FindObjectsOfType.
				rows.Add(name.text + " " + row.transform.Find("Score").GetComponent<UILabel>().text + (name.color.g < 0.5f ? " (own)" : ""));
			}
			rows.Sort();
			return rows;
		}

		[Fact]
		public void ARoundsBestIsReportedAndReadBackAndTheWorldLevelUnlocksItsAchievement() {
			// the round is the third one that the level's last mission asks for
			RoundTests.ReturningPlayer(dataPath, "WORLD_1BricksEarned:int:4 WORLD_1GamesPlayed_Total:float:2 PLAY_TOTAL_GAMES_LEVEL01WORLD_1GamesPlayed_Total:float:0");
			Boot();
			WorldSelectTests._Tap();
			SaveLoadTests._PlayRound();

			// The best is stored as a float and reported as a whole number.
			int best = (int)_vars.GetVar<float>("WORLD_1Score_MaxOverall");
			Assert.True(best > 0);
			Assert.Contains(new KeyValuePair<string, long>("LEADERBOARD_ID_WORLD_1", best), PlayGameServices.submittedScores);
			Assert.Equal(best, _vars.GetVar<int>("LEADERBOARD_ID_WORLD_1_LAST_SYNCHED_SCORE"));
			ScoreData[] read = null;
			Singleton<LeaderboardManager>.Instance.LoadScores("WORLD_1_TOWER_HEIGHT", delegate(ScoreData[] scores) { read = scores; });
			// The scores arrive through the callback a few frames later.
			Engine.RunFrames(3);
			Assert.Equal(PlayGameServices.PLAYER_ID, read[0].userId);
			Assert.Equal(best, read[0].score);

			Assert.Equal(1, _vars.GetVar<int>("WORLD_1"));
			Assert.Equal(new string[] { "ACHIEVEMENT_ID_WORLD_1_1" }, PlayGameServices.unlockedAchievements.ToArray());
			Assert.Equal(1f, _vars.GetVar<float>("ACHIEVEMENT_COMPLETE_WORLD_1_1_PROGRESS"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void TheEndlessWorldsLeaderboardListsThePlayersBest() {
			_SaveEndlessWorldPlayer();
			Boot();
			WorldSelectTests._Tap();
			SaveLoadTests._PlayRound();
			Assert.Equal("MAIN", Singleton<StateManager>.Instance.state);
			int best = (int)_vars.GetVar<float>("WORLD_6Score_MaxOverall");
			// The two rows without a score read ". . . 0m".
			Assert.Equal(new string[] { ". . . 0m", ". . . 0m", "Player " + best + "m (own)" }, _Rows().ToArray());
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void WithoutSignInTheListIsLocalAndTheBestIsReportedAtTheNextStart() {
			_SaveEndlessWorldPlayer();
			// With sign-in refused, nothing is submitted and the list is built locally.
			PlayGameServices.signInRefused = true;
			Boot();
			WorldSelectTests._Tap();
			SaveLoadTests._PlayRound();
			Assert.Empty(PlayGameServices.submittedScores);
			int best = (int)_vars.GetVar<float>("WORLD_6Score_MaxOverall");
			List<string> rows = _Rows();
			// The local list always has six rows.
			Assert.Equal(6, rows.Count);
			Assert.Contains("You " + best + "m (own)", rows);

			// signed in at the next start: the local best beats the service's and is reported
			Engine.Reset();
			Boot();
			Assert.Contains(new KeyValuePair<string, long>("LEADERBOARD_ID_WORLD_6", best), PlayGameServices.submittedScores);
			Assert.Equal(best, _vars.GetVar<int>("LEADERBOARD_ID_WORLD_6_LAST_SYNCHED_SCORE"));
			Assert.Empty(Engine.Errors);
		}
	}
}
