/*
 * Plays rounds of a returning player who owns a given magic and has already met the first enemy.
 * It checks four things: a floating power-up tapped from the sky becomes a button that casts on
 * the current brick for one Mana; without Mana the cast is refused and the button stays; the tower
 * piece at level 3 grows its plant; and undo removes the last placed brick for one Mana.
 * _StartRound boots, sets PowerupAtStart, taps the title screen and presses Start; _DropBrick
 * drags the brick down and waits for it to land.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	/// <summary>A power-up floats in after enough placed bricks, a tap takes it, its button casts it for one Mana; the undo perk.</summary>
	public class MagicTests : GameTest {
		private static VarManager _vars {
			get { return Singleton<VarManager>.Instance; }
		}

		// a returning player who has that magic and has met the first enemy: title screen, main menu, START_WORLD
		private void _StartRound(bool powerupAtStart, string magic) {
			RoundTests.ReturningPlayer(dataPath, magic + " EnemyLarge_End_Count_Total:float:1");
			Boot();
			// the Ivory staff's perk: a power-up at the round's start
			_vars.SetVar<bool>("PowerupAtStart", powerupAtStart);
			FingerGestures.Tap(new Vector2(320, 480));
			Engine.RunSeconds(2f);
			RoundTests.Touch("StartButton");
		}

		/// <summary>
		/// A save entry giving the stabilize magic at level 0.
		/// </summary>
		private const string _PETRIFY = "UpgradableStabilize:int:0";

		/// <summary>
		/// The downward drag drops the brick fast, and 0.3 s lets it fall.
		/// </summary>
		private static void _DropBrick() {
			RoundTests.Drag(0, -300);
			Engine.RunSeconds(0.3f);
		}

		[Fact]
		public void APowerUpTakenFromTheSkyIsCastOnTheBrickForOneMana() {
			_StartRound(false, _PETRIFY);
			GameObject floating;
			// Gives up after 200 drops, or once 20 bricks stand without a power-up having
			// appeared.
			for(int i = 0; (floating = GameObject.Find("floatingPowerUpButton")) == null; i++) {
				Assert.True(i < 200 && _vars.GetVar<int>("BricksInTower") < 20, "no power-up after 20 bricks");
				_DropBrick();
			}
			// The power-up does not show up before 14 bricks are in the tower.
			Assert.True(_vars.GetVar<int>("BricksInTower") >= 14);

			// the player taps it as it floats by: it becomes a button
			Vector3 screen = Camera.main.WorldToScreenPoint(floating.transform.position);
			FingerGestures.Tap(new Vector2(screen.x, screen.y));
			Engine.Step();
			Assert.Null(GameObject.Find("floatingPowerUpButton"));
			Brick brick = BrickManager.Instance.currentBrick;
			Assert.Equal("NORMAL", brick.state);

			// Casting puts the current brick into STABILIZE and leaves Mana at 2, with one use
			// counted.
			RoundTests.Touch("PowerupButtons/StabilizeButton(Clone)");
			Assert.Equal("STABILIZE", brick.state);
			Assert.Equal(2, _vars.GetVar<int>("Mana"));
			Assert.Equal(1, _vars.GetVar<int>("ManaUsed"));
			Assert.Equal(1, _vars.GetVar<int>("UpgradableStabilize_Count"));
			Assert.Null(GameObject.Find("PowerupButtons/StabilizeButton(Clone)"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void WithoutManaThePowerUpIsRefusedAndItsButtonKept() {
			// With the power-up given at the start, its button exists before any brick is placed;
			// Mana is then set to 0 so the cast must fail.
			_StartRound(true, _PETRIFY);
			Engine.RunFrames(2);
			List<string> depleted = new List<string>();
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.USE_DEPLETED_MANA, delegate(BaseEvent evt) { depleted.Add(evt.type); });
			_vars.SetVar<int>("Mana", 0);

			RoundTests.Touch("PowerupButtons/StabilizeButton(Clone)");
			// The refusal dispatches USE_DEPLETED_MANA once and leaves the brick NORMAL and
			// ManaUsed at 0.
			Assert.Single(depleted);
			Assert.Equal("NORMAL", BrickManager.Instance.currentBrick.state);
			Assert.Equal(0, _vars.GetVar<int>("ManaUsed"));
			Assert.NotNull(GameObject.Find("PowerupButtons/StabilizeButton(Clone)"));
		}

		[Fact]
		public void TheTowerPieceAtItsLastLevelGrowsItsPlantAndLetsTheBrickFall() {
			// MiniBase at level 3, with its tutorial already marked done.
			_StartRound(true, "UpgradableMiniBase:int:3 TUTORIAL_TOWER_PIECE_MAGIC:bool:True");
			Engine.RunFrames(2);
			RoundTests.Touch("PowerupButtons/MiniBaseButton(Clone)");
			Engine.RunSeconds(5f);
			// After 5 s, the plant's right part has grown to x = 2.5.
			Assert.Equal(2.5f, GameObject.Find("MiniBasePlant(Clone)/Right").transform.localPosition.x);
			Assert.True(GameObject.Find("MiniBasePlant(Clone)").collider.bounds.size.x > 0f, "the plant's top can carry bricks");
			Assert.False(BrickManager.Instance.currentBrick.floating);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void UndoTakesTheLastPlacedBrickAwayForOneMana() {
			_StartRound(false, _PETRIFY);
			List<Brick> placed = new List<Brick>();
			// BRICK_PLACED carries the placed Brick as its data.
			Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_PLACED, delegate(BaseEvent evt) { placed.Add((Brick)evt.data); });
			while(placed.Count < 3) {
				_DropBrick();
			}
			Brick last = placed[2];

			RoundTests.Touch("BoostButtons/UndoButton");
			Engine.RunSeconds(0.5f);
			// A destroyed Unity object compares equal to null, so this checks that the third brick
			// was destroyed while the second remains.
			Assert.True(last == null, "the last placed brick is gone");
			Assert.True(placed[1] != null);
			Assert.Equal(1, _vars.GetVar<int>("UndoUsed"));
			// Undo costs one Mana: Mana ends at 2 and ManaUsed at 1.
			Assert.Equal(2, _vars.GetVar<int>("Mana"));
			Assert.Equal(1, _vars.GetVar<int>("ManaUsed"));
			// the placed bricks' coins rise and are gone
			Engine.RunSeconds(1f);
			Assert.Null(GameObject.Find("Coin(Clone)"));
			Assert.Empty(Engine.Errors);
		}
	}
}
