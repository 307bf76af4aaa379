using System.Collections;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class ShopTests : GameTest {
		[Fact]
		public void BuyingAStaffTakesItsPriceAndEquippingItAppliesItsEffect() {
			Boot();
			VarManager vars = Singleton<VarManager>.Instance;
			Staff candyCane = null;
			foreach(Staff staff in (ArrayList)Singleton<StaffManager>.Instance.staffGroups["STAFF_GROUP_REGULAR"]) {
				if(staff.varName == "STAFF_CANDY_CANE") {
					candyCane = staff;
				}
			}
			Assert.Equal("STAFF_DEFAULT", Singleton<StaffManager>.Instance.selectedStaff.varName);

			vars.SetVar<int>("Coins", 9000);
			candyCane.Buy();
			Assert.Equal(1000, vars.GetVar<int>("Coins"));
			Assert.True(candyCane.bought);

			// equipping, as SelectableShopListItemRenderer.EquipItem does
			vars.SetVar<string>(candyCane.groupVarName, candyCane.varName);
			Assert.Equal("STAFF_CANDY_CANE", vars.GetVar<string>("SelectedStaff"));
			Assert.Equal("EnemyIce", vars.GetVar<string>("ProhibitedInGameEventName"));

			vars.SetVar<string>("SelectedStaff", "STAFF_DEFAULT");
			Assert.Equal(string.Empty, vars.GetVar<string>("ProhibitedInGameEventName"));
			Assert.Empty(Engine.Errors);
		}
	}
}
