/*
 * Teaches the golden bricks power-up with other powerups and automatic brick spawning turned off.
 * The player taps the "UpgradableGoldenBricks" magic, a brick spawns that may be rotated, and the
 * player uses the power-up. After a closing panel, brick movement resumes and the wizard leaves
 * without updating its y position.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoldenMagicTutorial : Tutorial
{	
	public GoldenMagicTutorial(string idIn, List<ObjectiveTarget> startObjectivesIn = null, List<VarTarget> effectsIn = null) : base (idIn, startObjectivesIn, effectsIn, false) 
	{
		_powerupsEnabled = false;
		_brickSpawnEnabled = false;
	}
	
	protected override void _Init() {}
	
	protected override void _CreateSteps() 
	{
		_AddWizardStep<TutorialWizardMoveInStep>();
		
		_AddPanelStep<TutorialPanelStep>(0).SetEffectEvent(EffectEvent.TUTORIAL_MASTER_SPEAK_HAPPY);
		
		(_AddPanelStep<TutorialTapMagicStep>(1).SetShowContinue(false) as TutorialTapMagicStep).powerUpName = "UpgradableGoldenBricks";

		(_AddWizardStep<TutorialSpawnBrickStep>() as TutorialSpawnBrickStep).SetRotationAllowed(true);
		
		_AddPanelStep<TutorialUsePowerupStep>(2).SetShowContinue(false);
		_AddPanelStep<TutorialPanelStep>(3);
		
		_AddStep<TutorialResumeBrickMoveStep>();
		
		(_AddWizardStep<TutorialWizardMoveOutStep>() as TutorialWizardMoveStep).updateYPosition = false;
	}
}
