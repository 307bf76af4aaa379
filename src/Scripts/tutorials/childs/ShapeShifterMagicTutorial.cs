/*
 * Teaches the long bricks power-up with other powerups and automatic spawning turned off. The
 * player taps the "UpgradableLongBricks" magic, a brick spawns that may be rotated, and the player
 * uses the power-up. After a closing panel, the wizard leaves and brick movement then resumes.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShapeShifterMagicTutorial : Tutorial
{	
	public ShapeShifterMagicTutorial(string idIn, List<ObjectiveTarget> startObjectivesIn = null, List<VarTarget> effectsIn = null) : base (idIn, startObjectivesIn, effectsIn, false) 
	{
		_powerupsEnabled = false;
		_brickSpawnEnabled = false;
	}
	
	protected override void _Init() {}
	
	protected override void _CreateSteps() 
	{
		_AddWizardStep<TutorialWizardMoveInStep>();
		
		_AddPanelStep<TutorialPanelStep>(0);
		
		(_AddPanelStep<TutorialTapMagicStep>(1).SetShowContinue(false) as TutorialTapMagicStep).powerUpName = "UpgradableLongBricks";

		(_AddWizardStep<TutorialSpawnBrickStep>() as TutorialSpawnBrickStep).SetRotationAllowed(true);
		
		_AddPanelStep<TutorialUsePowerupStep>(2).SetShowContinue(false);
		_AddPanelStep<TutorialPanelStep>(3);
		
		(_AddWizardStep<TutorialWizardMoveOutStep>() as TutorialWizardMoveStep).updateYPosition = false;
		_AddStep<TutorialResumeBrickMoveStep>();
	}
}
