/*
 * Tests the shop through its buttons. _OpenShop boots, answers the quality prompt with HighButton,
 * sets Coins and opens the shop, and _Select touches the list item whose shopItem has the given
 * var. Purchases are checked on Coins, CoinsSpent and the bought var. The button shown after a
 * selection (BtnBuy, BtnEquip, BtnMaxedOut, BtnUnbuyable or BtnLocked) gives the item's state. The
 * staff test calls Staff.Buy and sets the selected var directly instead of using the UI.
 */
using System.Collections;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class ShopTests : GameTest {
		private static VarManager _vars {
			get { return Singleton<VarManager>.Instance; }
		}

		// a touch on a button, as NGUI sends it: press, release, click
		internal static void _Touch(GameObject button) {
			// DontRequireReceiver lets a button lacking one of these handlers take the message
			// without an error. The step after lets the handlers' effects show.
			button.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			button.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			Engine.Step();
		}

		internal static void _Touch(string name) {
			_Touch(GameObject.Find(name));
		}

		// the shop's list item of that var
		private static void _Select(string varName) {
			// Every matching item is touched in turn, and a var with no item touches nothing.
			foreach(ShopListItemRenderer item in Object.FindObjectsOfType<ShopListItemRenderer>()) {
				if(item.shopItem.varName == varName) {
					_Touch(item.gameObject);
				}
			}
		}

		private void _OpenShop(int coins) {
			Boot();
			_Touch("HighButton");
			_vars.SetVar<int>("Coins", coins);
			_Touch("ShopButton");
			Engine.RunSeconds(1f);
		}

		[Fact]
		public void BuyingAnUpgradeAndAHatThenEquippingAnother() {
			_OpenShop(2000);
			Assert.Equal("MENU", Singleton<StateManager>.Instance.state);

			_Select("UpgradableHealth");
			_Touch("BtnBuy");
			// The first health level takes 1000 of the 2000 coins, all counted in CoinsSpent.
			Assert.Equal(1000, _vars.GetVar<int>("Coins"));
			Assert.Equal(1000, _vars.GetVar<int>("CoinsSpent"));
			Assert.Equal(1, _vars.GetVar<int>("UpgradableHealth"));

			_Select("HAT_POINTY_ORANGE");
			_Touch("BtnBuy");
			// The orange hat then costs 450, leaving 550. It is equipped at once, and the wizard's
			// hat animation library changes with it.
			Assert.Equal(550, _vars.GetVar<int>("Coins"));
			Assert.True(_vars.GetVar<bool>("HAT_POINTY_ORANGE"));
			Assert.Equal("HAT_POINTY_ORANGE", _vars.GetVar<string>("SelectedHat"));
			Assert.Equal("HatPointyOrangeAnimationCollection(Clone)", GameObject.Find("Context/Wizard/Hat").GetComponent<tk2dSpriteAnimator>().Library.name);

			_Select("HAT_FEMALE");
			// HAT_FEMALE is equipped through BtnEquip with no coins taken.
			_Touch("BtnEquip");
			Assert.Equal("HAT_FEMALE", _vars.GetVar<string>("SelectedHat"));
			Assert.Equal(550, _vars.GetVar<int>("Coins"));

			_Touch("BtnBack");
			Engine.RunSeconds(1f);
			// BtnBack leaves MENU for START, and the Menu object is gone.
			Assert.Equal("START", Singleton<StateManager>.Instance.state);
			Assert.Null(GameObject.Find("Menu"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void AnUpgradeStopsAtItsLastLevel() {
			_OpenShop(20000);
			int maxed = 0;
			// Counts POWERUP_UPGRADED_TO_MAX events. The three levels cost 1000, 5000 and 10000,
			// leaving 4000 of 20000. The event comes once, and BtnBuy is replaced by BtnMaxedOut.
			EventManager.Instance.AddEventListener(GameEvent.POWERUP_UPGRADED_TO_MAX, delegate { maxed++; });
			_Select("UpgradableHealth");
			_Touch("BtnBuy");
			_Touch("BtnBuy");
			_Touch("BtnBuy");
			Assert.Equal(3, _vars.GetVar<int>("UpgradableHealth"));
			Assert.Equal(20000 - 1000 - 5000 - 10000, _vars.GetVar<int>("Coins"));
			Assert.Equal(1, maxed);
			Assert.Null(GameObject.Find("BtnBuy"));
			Assert.NotNull(GameObject.Find("BtnMaxedOut"));
		}

		[Fact]
		public void TooFewCoinsOrALockRefusesThePurchase() {
			_OpenShop(400);
			int refusals = 0;
			EventManager.Instance.AddEventListener(EffectEvent.NOT_ENOUGH_COINS, delegate { refusals++; });
			_Select("HAT_POINTY_ORANGE");
			// With 400 coins the 450-coin hat shows BtnUnbuyable instead of BtnBuy. Touching it
			// raises NOT_ENOUGH_COINS once and changes neither Coins nor the hat vars.
			Assert.Null(GameObject.Find("BtnBuy"));
			_Touch("BtnUnbuyable");
			Assert.Equal(1, refusals);
			Assert.Equal(400, _vars.GetVar<int>("Coins"));
			Assert.False(_vars.GetVar<bool>("HAT_POINTY_ORANGE"));
			Assert.Equal("NONE", _vars.GetVar<string>("SelectedHat"));

			// locked until its magic is learnt, whatever the coins
			_vars.SetVar<int>("Coins", 20000);
			_Select("UpgradableStabilize");
			Assert.Null(GameObject.Find("BtnBuy"));
			Assert.NotNull(GameObject.Find("BtnLocked"));
			// UpgradableStabilize stays at -1, and the shop shows only BtnLocked even with 20000
			// coins.
			Assert.Equal(-1, _vars.GetVar<int>("UpgradableStabilize"));
		}

		[Fact]
		public void BuyingAStaffTakesItsPriceAndEquippingItAppliesItsEffect() {
			Boot();
			VarManager vars = Singleton<VarManager>.Instance;
			Staff candyCane = null;
			// Each group in staffGroups is an ArrayList, and the loop keeps the last staff whose
			// var is STAFF_CANDY_CANE.
			foreach(Staff staff in (ArrayList)Singleton<StaffManager>.Instance.staffGroups["STAFF_GROUP_REGULAR"]) {
				if(staff.varName == "STAFF_CANDY_CANE") {
					candyCane = staff;
				}
			}
			Assert.Equal("STAFF_DEFAULT", Singleton<StaffManager>.Instance.selectedStaff.varName);

			vars.SetVar<int>("Coins", 9000);
			// Buy takes 8000 of the 9000 coins, leaving 1000.
			candyCane.Buy();
			Assert.Equal(1000, vars.GetVar<int>("Coins"));
			Assert.True(candyCane.bought);

			// equipping, as SelectableShopListItemRenderer.EquipItem does
			vars.SetVar<string>(candyCane.groupVarName, candyCane.varName);
			// Selecting the candy cane sets ProhibitedInGameEventName to EnemyIce, and going back
			// to STAFF_DEFAULT clears it to an empty string.
			Assert.Equal("STAFF_CANDY_CANE", vars.GetVar<string>("SelectedStaff"));
			Assert.Equal("EnemyIce", vars.GetVar<string>("ProhibitedInGameEventName"));

			vars.SetVar<string>("SelectedStaff", "STAFF_DEFAULT");
			Assert.Equal(string.Empty, vars.GetVar<string>("ProhibitedInGameEventName"));
			Assert.Empty(Engine.Errors);
		}
	}
}
