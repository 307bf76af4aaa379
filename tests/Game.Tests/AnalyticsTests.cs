/*
 * Checks that a round's end and a staff purchase reach the GA event list with the expected
 * category, value, currency and amount.
 */
using System.Collections;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class AnalyticsTests : GameTest {
		/// <summary>
		/// Returns the first GA event with that name, or null when there is none.
		/// </summary>
		private static GA.Event _Find(string eventName) {
			foreach(GA.Event e in GA.events) {
				if(e.eventName == eventName) {
					return e;
				}
			}
			return null;
		}

		[Fact]
		public void RoundEndAndPurchaseReachGameAnalytics() {
			Boot();
			// Cleared so that events sent during boot cannot satisfy _Find.
			GA.events.Clear();
			VarManager vars = Singleton<VarManager>.Instance;

			vars.SetVar<float>("Score_MaxInGame", 42f);
			// The height event's value comes from Score_MaxInGame, so 42 is expected.
			Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.NORMAL_GAME_ENDED));
			GA.Event height = _Find("Game:Tower:Height:WORLD_1_1");
			Assert.NotNull(height);
			Assert.Equal("Design", height.category);
			Assert.Equal(42f, height.value);

			// Enough coins for STAFF_LARGE, which costs the 10000 asserted below.
			vars.SetVar<int>("Coins", 12000);
			foreach(Staff staff in (ArrayList)Singleton<StaffManager>.Instance.staffGroups["STAFF_GROUP_REGULAR"]) {
				if(staff.varName == "STAFF_LARGE") {
					staff.Buy();
				}
			}
			GA.Event purchase = _Find("Market:Purchase:STAFF_LARGE");
			Assert.NotNull(purchase);
			Assert.Equal("Business", purchase.category);
			Assert.Equal("Coins", purchase.currency);
			Assert.Equal(10000, purchase.amount);
			Assert.Empty(Engine.Errors);
		}
	}
}
