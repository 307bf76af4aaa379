/*
 * Teaches the stabilize power-up with other powerups and automatic spawning turned off. After the
 * "UpgradableStabilize" tap step, the spawned brick may be rotated, and brick types 1 to 6 are
 * forbidden for it. Once the power-up is used and a dotted line is shown, the wizard leaves.
 */
using UnityEngine;
using System.Collections.Generic;

public class PetrifyMagicTutorial : Tutorial
{	
	public PetrifyMagicTutorial(string idIn, List<ObjectiveTarget> startObjectivesIn = null, List<VarTarget> effectsIn = null) : base (idIn, startObjectivesIn, effectsIn, false) 
	{
		_powerupsEnabled = false;
		_brickSpawnEnabled = false;
	}
	
	protected override void _Init() {}
	
	protected override void _CreateSteps() 
	{
		_AddWizardStep<TutorialWizardMoveInStep>();
		
		_AddPanelStep<TutorialPanelStep>(0);
		
		(_AddPanelStep<TutorialTapMagicStep>(1).SetShowContinue(false) as TutorialTapMagicStep).powerUpName = "UpgradableStabilize";

		(_AddWizardStep<TutorialSpawnBrickStep>() as TutorialSpawnBrickStep).SetForbiddenBricks(new List<int>(new int[] {1,2,3,4,5,6})).SetRotationAllowed(true);
		
		_AddPanelStep<TutorialUsePowerupStep>(2).SetShowContinue(false).SetEffectEvent(EffectEvent.TUTORIAL_MASTER_SPEAK_HAPPY);
		_AddPanelStep<TutorialShowDottedLineStep>(3);
		
		(_AddWizardStep<TutorialWizardMoveOutStep>() as TutorialWizardMoveStep).updateYPosition = false;
		// Brick movement resumes only after the wizard has left, and the dotted line is removed as
		// the final step.
		_AddStep<TutorialResumeBrickMoveStep>();
		
		_AddStep<TutorialRemoveDottedLineStep>();
	}
}
