using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	/// <summary>The save layer (InitSaveDataCommand, LoadSaveDataCommand) and the popup layer (PopupEvent requests).</summary>
	public class PopupsTests : GameTest {
		private static void _StartSaveData() {
			new InitVarsCommand().Execute();
			new InitSaveDataCommand().Execute();
			new LoadSaveDataCommand().Execute();
		}

		[Fact]
		public void SavedVarsAreReadBackByANewGame() {
			_StartSaveData();
			Assert.False(File.Exists(Singleton<SaveDataManager>.Instance.saveData.path));
			Assert.Equal(0, Singleton<VarManager>.Instance.GetVar<int>("Coins"));

			Singleton<VarManager>.Instance.SetVar("SelectedWorld", "WORLD_3");
			Singleton<VarManager>.Instance.SetVar("HIGH_QUALITY", false);
			Singleton<VarManager>.Instance.SetVar("Coins", 125);
			Assert.True(File.Exists(Singleton<SaveDataManager>.Instance.saveData.path));

			Engine.Reset();
			_StartSaveData();
			Assert.True(Singleton<SaveDataManager>.Instance.hasLoaded);
			Assert.Equal(125, Singleton<VarManager>.Instance.GetVar<int>("Coins"));
			Assert.Equal("WORLD_3", Singleton<VarManager>.Instance.GetVar<string>("SelectedWorld"));
			Assert.False(Singleton<VarManager>.Instance.GetVar<bool>("HIGH_QUALITY"));
		}

		[Fact]
		public void RequestedPopupIsOnTopUntilClosed() {
			new InitPopupsCommand().Execute();
			object closedStatus = null;
			Singleton<EventManager>.Instance.AddEventListener(PopupEvent.CLOSED, evt => closedStatus = evt.data);

			Singleton<EventManager>.Instance.DispatchEvent(new PopupEvent(PopupEvent.REQUEST_OPEN, "Prompt"));
			Engine.RunFrames(2);
			Assert.Equal(1, Singleton<PopupManager>.Instance.openPopupCount);
			Assert.Equal("Prompt", Singleton<PopupManager>.Instance.topPopupName);

			Singleton<EventManager>.Instance.DispatchEvent(new PopupEvent(PopupEvent.CLOSE_TOP_POPUP));
			Engine.RunSeconds(1);
			Assert.Equal(0, closedStatus);
			Assert.Equal(0, Singleton<PopupManager>.Instance.openPopupCount);
			Assert.Null(GameObject.Find("Prompt"));
		}
	}
}
