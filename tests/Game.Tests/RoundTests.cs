/*
 * Drives whole rounds through input: a save written before Boot makes the game start as a
 * returning player, then taps, drags and NGUI-style touches advance the engine, and the results
 * are read from VarManager and StateManager. Touch and Drag each step the engine once after
 * sending their input. ReturningPlayer and Touch are also used by the share, save and world-select
 * tests.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class RoundTests : GameTest {
		private static VarManager _vars {
			get { return Singleton<VarManager>.Instance; }
		}

		// a returning player's save: past the quality prompt and the first world's tutorials
		internal static void ReturningPlayer(string dataPath, string moreVars) {
			// Each entry is name:type:value, and entries are split on spaces, so values can hold
			// no space or colon. With moreVars "Coins:int:5" the loop adds <Var name="Coins"
			// type="int">5</Var>. Trim drops the trailing space left when moreVars is empty, which
			// would otherwise split into an empty entry with no p[1].
			string vars = "QUALITY_POPUP_SHOWN:bool:True RETURNING_USER:bool:True TUTORIAL_CONTROLS:bool:True TUTORIAL_MANA:bool:True TUTORIAL_MISSIONS:bool:True " + moreVars;
			string xml = "<SaveData>";
			foreach(string v in vars.Trim().Split(' ')) {
				string[] p = v.Split(':');
				xml += "<Var name=\"" + p[0] + "\" type=\"" + p[1] + "\">" + p[2] + "</Var>";
			}
			// Any SaveData.xml already in dataPath is overwritten.
			File.WriteAllText(Path.Combine(dataPath, "SaveData.xml"), xml + "</SaveData>");
		}

		// a touch on a button, as NGUI sends it
		internal static void Touch(string name) {
			// The button must be active in the scene, since Find returns null otherwise and the
			// SendMessage calls would throw.
			GameObject button = GameObject.Find(name);
			button.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			button.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			// One engine step lets the click's handlers run before the caller reads any state.
			Engine.Step();
		}

		internal static void Drag(float dx, float dy) {
			FingerGestures.Drag(new Vector2(dx, dy));
			Engine.Step();
		}

		// title screen, main menu, START_WORLD
		internal void StartRound(string moreVars) {
			// The tap at (320, 480) leaves the title screen, and the two seconds let the main menu
			// appear before StartButton is touched.
			ReturningPlayer(dataPath, moreVars);
			Boot();
			FingerGestures.Tap(new Vector2(320, 480));
			Engine.RunSeconds(2f);
			Touch("StartButton");
		}

		// drags the brick down until the tower has that many bricks
		private static void _PlaceBricks(int count) {
			// There is no pass limit: the loop ends only when BricksInTower reaches count, each
			// pass pushing the brick 300 down and giving it a second to land.
			while(_vars.GetVar<int>("BricksInTower") < count) {
				Drag(0, -300);
				Engine.RunSeconds(1f);
			}
		}

		[Fact]
		public void PlayingARoundFromTheFirstBrickToTheSummary() {
			StartRound("");
			// Right after Start the round is in INTRO with 3 Health, 3 MaxMana and a drop speed of
			// 1.5.
			Assert.Equal("INTRO", Singleton<StateManager>.Instance.state);
			Assert.Equal(3, _vars.GetVar<int>("Health"));
			Assert.Equal(3, _vars.GetVar<int>("MaxMana"));
			Assert.Equal(1.5f, _vars.GetVar<float>("BrickDropSpeed"));

			Engine.RunSeconds(1f);
			// The tap rotates the falling brick, counted in Rotates, and the -80 drag moves it
			// left, checked against its earlier x.
			FingerGestures.Tap(new Vector2(320, 480));
			Engine.Step();
			Assert.Equal(1, _vars.GetVar<int>("Rotates"));
			float x = Singleton<BrickManager>.Instance.currentBrick.transform.position.x;
			Drag(-80, 0);
			Assert.True(Singleton<BrickManager>.Instance.currentBrick.transform.position.x < x);

			_PlaceBricks(1);
			// The first placed brick moves INTRO to GAME. The score is the height times 10 cut to
			// an int, so a height of 8.37 gives 83, and the brick earns 5 coins.
			Assert.Equal("GAME", Singleton<StateManager>.Instance.state);
			Assert.True(_vars.GetVar<float>("Height") > 8f);
			Assert.Equal((int)(_vars.GetVar<float>("Height") * 10f), _vars.GetVar<int>("Score"));
			Assert.Equal(5, _vars.GetVar<int>("CoinsEarned"));

			// three bricks past the tower: one Health each, then the roof
			for(int lost = 1; lost <= 3; lost++) {
				Engine.RunSeconds(0.2f);
				Drag(600, 0);
				while(_vars.GetVar<int>("Health") > 3 - lost) {
					Drag(0, -300);
					Engine.RunSeconds(1f);
				}
				Assert.Equal(new int[] { 1, 3 - lost }, new int[] { _vars.GetVar<int>("BricksInTower"), _vars.GetVar<int>("Health") });
			}
			Engine.RunSeconds(2f);
			Assert.Equal("PLACE_ROOF", Singleton<StateManager>.Instance.state);
			// This loop has no pass limit either; it ends only when the state leaves PLACE_ROOF.
			while(Singleton<StateManager>.Instance.state == "PLACE_ROOF") {
				Drag(0, -300);
				Engine.RunSeconds(1f);
			}

			Assert.Equal("BASK", Singleton<StateManager>.Instance.state);
			Assert.True(Object.FindObjectOfType<Roof>().placed);
			// In BASK, Coins equals CoinsEarned, the best overall height is at least this round's,
			// and SaveData.xml already holds that best height.
			Assert.Equal(_vars.GetVar<int>("CoinsEarned"), _vars.GetVar<int>("Coins"));
			Assert.True(_vars.GetVar<float>("Height_MaxOverall") >= _vars.GetVar<float>("Height"));
			Assert.Contains("\"Height_MaxOverall\" type=\"float\">" + _vars.GetVar<float>("Height_MaxOverall"), File.ReadAllText(Path.Combine(dataPath, "SaveData.xml")));
			Engine.RunSeconds(2f);
			Assert.Equal(_vars.GetVar<float>("Score_MaxInGame") + "m!", GameObject.Find("Content/TowerHeightLabel").GetComponent<UILabel>().text);

			Touch("BtnNext");
			Engine.RunSeconds(2f);
			Assert.Equal("MAIN", Singleton<StateManager>.Instance.state);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void TheUpgradesRaiseTheRoundsHealthAndMana() {
			StartRound("UpgradableHealth:int:3 UpgradableMana:int:2");
			// UpgradableHealth 3 gives 4 Health against the default 3. Each mana level adds
			// manaIncreasePerLevel to startMana, so level 2 adds it twice.
			Assert.Equal(4, _vars.GetVar<int>("Health"));
			Assert.Equal(4, _vars.GetVar<int>("MaxHealth"));
			int mana = Singleton<SettingsManager>.Instance.startMana + 2 * Singleton<SettingsManager>.Instance.manaIncreasePerLevel;
			Assert.Equal(mana, _vars.GetVar<int>("Mana"));
			Assert.Equal(mana, _vars.GetVar<int>("MaxMana"));
		}

		// at the checkpoint height the tower level rises, the bricks below freeze, its coins come in,
		// and a lost Health comes back when the health upgrade allows it
		[Theory]
		[InlineData(1, 3)]
		[InlineData(0, 2)]
		public void ACheckpointFreezesTheTowerAndMayGiveBackAHealth(int upgradableHealth, int health) {
			// Both cases first lose one Health by dropping a brick past the tower. The checkpoint
			// gives it back when the health upgrade is 1 (Health 3) and not when it is 0 (Health
			// 2).
			StartRound("UpgradableHealth:int:" + upgradableHealth);
			Engine.RunSeconds(1f);
			Drag(600, 0);
			while(_vars.GetVar<int>("Health") == 3) {
				Drag(0, -300);
				Engine.RunSeconds(1f);
			}
			float checkpoint = _vars.GetVar<float>("CheckpointHeight");
			int coins = _vars.GetVar<int>("CoinsEarned");
			// Bricks are added one at a time until the height passes the CheckpointHeight read
			// above. Reaching it sets TowerLevel and Checkpoints to 1 and moves CheckpointHeight
			// higher.
			while(_vars.GetVar<float>("Height") < checkpoint) {
				_PlaceBricks(_vars.GetVar<int>("BricksInTower") + 1);
			}
			Assert.Equal(1, _vars.GetVar<int>("TowerLevel"));
			Assert.Equal(1, _vars.GetVar<int>("Checkpoints"));
			Assert.True(_vars.GetVar<float>("CheckpointHeight") > checkpoint);
			// Six seconds pass before the checks: every placed brick at or below the old
			// checkpoint must be frozen, and at least 50 coins must have come in.
			Engine.RunSeconds(6f);
			Assert.All(Singleton<BrickManager>.Instance.bricks.FindAll(b => b.placed && b.GetRealHeight() <= checkpoint), b => Assert.True(b.frozen));
			Assert.Equal(health, _vars.GetVar<int>("Health"));
			Assert.True(_vars.GetVar<int>("CoinsEarned") >= coins + 50);
			Assert.Empty(Engine.Errors);
		}
	}
}
