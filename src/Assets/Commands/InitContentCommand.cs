/*
 * Calls Init on six content singletons one after another, in the order written, with no checks
 * between the calls.
 */
using UnityEngine;

public class InitContentCommand : AbstractCommand
{
	public InitContentCommand() : base(null, null)
	{
	}

	public override void Execute()
	{
		Singleton<MissionManager>.Instance.Init();
		Singleton<WizardLevelManager>.Instance.Init();
		Singleton<HouseManager>.Instance.Init();
		Singleton<WardrobeManager>.Instance.Init();
		Singleton<StaffManager>.Instance.Init();
		Singleton<TutorialsManager>.Instance.Init();
	}
}
