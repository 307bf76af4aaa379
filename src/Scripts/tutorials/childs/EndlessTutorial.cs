/*
 * Builds a tutorial with no setup in _Init. The wizard enters and puts on a graduation hat, and
 * fireworks run during panels 1 and 2. Two more panels follow before the wizard leaves.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndlessTutorial : Tutorial
{	
	public EndlessTutorial(string idIn, List<ObjectiveTarget> startObjectivesIn = null) : base (idIn, startObjectivesIn, null, false) 
	{
	}
	
	protected override void _Init() {}
	
	protected override void _CreateSteps() 
	{
		_AddWizardStep<TutorialWizardMoveInStep>();
		_AddPanelStep<TutorialPanelStep>(0).SetEffectEvent(EffectEvent.TUTORIAL_MASTER_SPEAK_HAPPY);
		(_AddWizardStep<TutorialChangeOutfitStep>() as TutorialChangeOutfitStep).SetHat("GRADUATION");
		
		_AddWizardStep<TutorialStartFireworksStep>();
		_AddPanelStep<TutorialPanelStep>(1);
		_AddPanelStep<TutorialPanelStep>(2);		
		_AddWizardStep<TutorialStopFireworksStep>();
		
		_AddPanelStep<TutorialPanelStep>(3);
		
		_AddPanelStep<TutorialPanelStep>(4);
		
		_AddWizardStep<TutorialWizardMoveOutStep>();
	}
}
