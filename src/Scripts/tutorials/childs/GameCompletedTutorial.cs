/*
 * Builds a tutorial with no setup in _Init. After the wizard enters and shows panel 0, it switches
 * to the legendary hat, outfit and mask. Fireworks start and run through panels 1 to 3, then stop
 * before the wizard leaves.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCompletedTutorial : Tutorial
{
	
	public GameCompletedTutorial(string idIn, List<ObjectiveTarget> startObjectivesIn = null) : base (idIn, startObjectivesIn, null, false) 
	{
	}
	
	protected override void _Init() {}
	
	protected override void _CreateSteps() 
	{
		_AddWizardStep<TutorialWizardMoveInStep>();
		
		_AddPanelStep<TutorialPanelStep>(0);
		
		(_AddWizardStep<TutorialChangeOutfitStep>() as TutorialChangeOutfitStep).SetHat("HAT_LEGENDARY").SetOutFit("OUTFIT_LEGENDARY").SetMask("MASK_LEGENDARY");
		_AddWizardStep<TutorialStartFireworksStep>();
		_AddPanelStep<TutorialPanelStep>(1);
		_AddPanelStep<TutorialPanelStep>(2);
		
		_AddPanelStep<TutorialPanelStep>(3);
		_AddWizardStep<TutorialStopFireworksStep>();
		
		_AddWizardStep<TutorialWizardMoveOutStep>();
	}
}
