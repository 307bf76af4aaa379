/*
 * Checks that VarManager dispatches a var's change under its name, with the VarData, to listeners
 * until they are removed. It also checks that a continuous CommandQueue runs queued commands on
 * Start and runs a command added after finishing right away.
 */
using System.Collections.Generic;
using Xunit;

namespace Game.Tests {
	public class FrameworkTests : GameTest {
		[Fact]
		public void VarChangeReachesListenersUntilRemoved() {
			Singleton<VarManager>.Instance.RegisterVar(new VarData<int>("Coins", 0));
			int heard = 0;
			// The event carries the var's VarData, so the listener reads the new value from it.
			DelegateEventHandler listener = evt => heard = ((VarEvent<int>)evt).varData.val;
			Singleton<EventManager>.Instance.AddEventListener("Coins", listener);
			Singleton<VarManager>.Instance.SetVar("Coins", 25);
			Assert.Equal(25, heard);

			Singleton<EventManager>.Instance.RemoveEventListener("Coins", listener);
			Singleton<VarManager>.Instance.SetVar("Coins", 40);
			// The removed listener still holds 25, while the var itself has become 40.
			Assert.Equal(25, heard);
			Assert.Equal(40, Singleton<VarManager>.Instance.GetVar<int>("Coins"));
		}

		/// <summary>
		/// Records its name and reports SUCCESS within Execute, so the queue can go on to the next
		/// command in the same call.
		/// </summary>
		private class NamedCommand : AbstractCommand {
			private readonly List<string> _ran;
			private readonly string _name;

			public NamedCommand(List<string> ran, string name) {
				_ran = ran;
				_name = name;
			}

			public override void Execute() {
				_ran.Add(_name);
				_CommandDone(SUCCESS);
			}
		}

		[Fact]
		public void AContinuousQueueRunsEveryCommandAddedBeforeItStartsAndAfterItFinished() {
			List<string> ran = new List<string>();
			CommandQueue queue = new CommandQueue(true);
			queue.AddCommand(new NamedCommand(ran, "a"));
			queue.AddCommand(new NamedCommand(ran, "b"));
			Assert.Empty(ran);
			queue.Start();
			// Added after a and b finished: the continuous queue runs c at once, with no second
			// Start.
			queue.AddCommand(new NamedCommand(ran, "c"));
			Assert.Equal(new string[] { "a", "b", "c" }, ran);
		}
	}
}
