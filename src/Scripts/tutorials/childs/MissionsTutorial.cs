/*
 * Builds a tutorial with powerups off and nothing to set up in _Init: the wizard enters, shows
 * three panels in order, and leaves.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionsTutorial:Tutorial 
{
	public MissionsTutorial(string idIn, List<ObjectiveTarget> startObjectivesIn = null) : base(idIn, startObjectivesIn, null, false) 
	{
		_powerupsEnabled = false;
	}
	
	protected override void _Init() {}
	
	protected override void _CreateSteps() 
	{
		_AddWizardStep<TutorialWizardMoveInStep>();
		
		_AddPanelStep<TutorialPanelStep>(0).SetEffectEvent(EffectEvent.TUTORIAL_MASTER_SPEAK_HAPPY);		
		_AddPanelStep<TutorialPanelStep>(1);
		_AddPanelStep<TutorialPanelStep>(2);
		
		_AddWizardStep<TutorialWizardMoveOutStep>();
	}
}
