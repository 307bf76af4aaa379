/*
 * Opens and closes a popup through events alone. After InitPopupsCommand, a REQUEST_OPEN event
 * puts the named popup on top, and CLOSE_TOP_POPUP removes it, reports CLOSED with status 0 and
 * destroys its GameObject.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests {
	/// <summary>The popup layer (PopupEvent requests).</summary>
	public class PopupsTests : GameTest {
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
			// The close is checked only after a full second of frames has run.
			Engine.RunSeconds(1);
			Assert.Equal(0, closedStatus);
			Assert.Equal(0, Singleton<PopupManager>.Instance.openPopupCount);
			Assert.Null(GameObject.Find("Prompt"));
		}
	}
}
