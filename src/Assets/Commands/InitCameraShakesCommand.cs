/*
 * Sets up camera shaking. The main camera container and the parallax camera container are both
 * registered under GAMEWORLD_CAMERAS_GROUP, and each of the three shakers targets only that group,
 * so both cameras move together. Three start events and two stop events are bound to the manager,
 * and its Init is called last, after every registration.
 */
using UnityEngine;

public class InitCameraShakesCommand : AbstractCommand
{
	public InitCameraShakesCommand() : base(null, null)
	{
	}

	public override void Execute()
	{
		Singleton<CameraShakeManager>.Instance.RegisterShakeGroupObject("GAMEWORLD_CAMERAS_GROUP", GameObject.Find("CameraContainer"));
		Singleton<CameraShakeManager>.Instance.RegisterShakeGroupObject("GAMEWORLD_CAMERAS_GROUP", GameObject.Find("BackgroundParallax/ParallaxCameraContainer"));

		ShakerData<BrickPlacedShaker> shakerData = new ShakerData<BrickPlacedShaker>(
			new string[]
			{
				"GAMEWORLD_CAMERAS_GROUP"
			},
			new Vector2(0.1f, 0.13f), 0.2f, true);

		Singleton<CameraShakeManager>.Instance.RegisterShakeStarter(new string[]
		{
			GameEvent.BRICK_PLACED
		}, shakerData);

		// Unlike the brick-placed shaker's 0.2, this shaker and the roof shaker below pass -1 as
		// the third argument and 0 as the vector's second component.
		ShakerData<LargeBrickShaker> shakerData2 = new ShakerData<LargeBrickShaker>(
			new string[]
			{
				"GAMEWORLD_CAMERAS_GROUP"
			},
			new Vector2(0.18f, 0f), -1f, true);

		Singleton<CameraShakeManager>.Instance.RegisterShakeStarter(new string[]
		{
			ShakeEvent.START_LARGE_BRICK_SHAKE
		}, shakerData2);

		ShakerData<RoofShaker> shakerData3 = new ShakerData<RoofShaker>(
			new string[]
			{
				"GAMEWORLD_CAMERAS_GROUP"
			},
			new Vector2(0.18f, 0f), -1f, true);

		Singleton<CameraShakeManager>.Instance.RegisterShakeStarter(new string[]
		{
			ShakeEvent.START_PERMANENT_HEAVY_SHAKE
		}, shakerData3);

		// STOP_CURRENT_SHAKE and END_GAME are registered as stoppers, separate from the three
		// start events above.
		Singleton<CameraShakeManager>.Instance.RegisterShakeStopper(ShakeEvent.STOP_CURRENT_SHAKE);
		Singleton<CameraShakeManager>.Instance.RegisterShakeStopper(GameEvent.END_GAME);

		Singleton<CameraShakeManager>.Instance.Init();
	}
}
