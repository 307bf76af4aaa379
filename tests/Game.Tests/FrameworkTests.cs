using Xunit;

namespace Game.Tests {
	public class FrameworkTests : GameTest {
		[Fact]
		public void VarChangeReachesListenersUntilRemoved() {
			Singleton<VarManager>.Instance.RegisterVar(new VarData<int>("Coins", 0));
			int heard = 0;
			DelegateEventHandler listener = evt => heard = ((VarEvent<int>)evt).varData.val;
			Singleton<EventManager>.Instance.AddEventListener("Coins", listener);
			Singleton<VarManager>.Instance.SetVar("Coins", 25);
			Assert.Equal(25, heard);

			Singleton<EventManager>.Instance.RemoveEventListener("Coins", listener);
			Singleton<VarManager>.Instance.SetVar("Coins", 40);
			Assert.Equal(25, heard);
			Assert.Equal(40, Singleton<VarManager>.Instance.GetVar<int>("Coins"));
		}
	}
}
