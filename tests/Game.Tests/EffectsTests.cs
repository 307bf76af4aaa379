/*
 * Builds only the objects the audio and camera-shake init commands work with, then sets the GAME
 * state. It checks that ROTATE plays its clip only while sound effects are on, and that
 * BRICK_PLACED briefly moves the camera container away from its rest position.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests {
	public class EffectsTests : GameTest {
		/// <summary>
		/// Lists the clip names of every live AudioClipController; the list is empty once the
		/// playing clips' controllers are gone.
		/// </summary>
		private static List<string> _Sounds() {
			List<string> sounds = new List<string>();
			foreach(AudioClipController clip in Object.FindObjectsOfType(typeof(AudioClipController))) {
				sounds.Add(clip.audio.clip.name);
			}
			return sounds;
		}

		[Fact]
		public void EventsPlayTheirSoundsAndShakeTheCameras() {
			GameObject cameras = new GameObject("CameraContainer");
			cameras.transform.localPosition = new Vector3(0, 10, 0);
			// The containers are created before the init commands run below.
			new GameObject("ParallaxCameraContainer").transform.parent = new GameObject("BackgroundParallax").transform;
			Singleton<StateManager>.Instance.Init();
			Singleton<StateManager>.Instance.state = "GAME";
			new InitAudioCommand().Execute();
			new InitCameraShakesCommand().Execute();

			EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.ROTATE));
			Assert.Equal(new string[] { "028_Rotate_brick" }, _Sounds());
			// Two seconds later the rotate clip's controller is gone.
			Engine.RunSeconds(2);
			Assert.Empty(_Sounds());

			// With SFX_ON false, ROTATE plays nothing.
			Singleton<VarManager>.Instance.SetVar<bool>(AudioManager.SFX_ON, false);
			EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.ROTATE));
			Assert.Empty(_Sounds());

			EventManager.Instance.DispatchEvent(new GameEvent(GameEvent.BRICK_PLACED));
			Engine.Step();
			Assert.NotEqual(new Vector3(0, 10, 0), cameras.transform.localPosition);
			// The shake is over within 0.3 s, and the container is back at (0, 10, 0).
			Engine.RunSeconds(0.3f);
			Assert.Equal(new Vector3(0, 10, 0), cameras.transform.localPosition);
		}
	}
}
