/*
 * Builds a tutorial that passes true as the base constructor's last argument, unlike the other
 * tutorials here. One brick is placed at a fixed position and rotation. The panels cover mana, a
 * required undo and the refill, then further panels follow. Before the final panel the wizard
 * switches to the Dutch hat, outfit and mask.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReturningUserTutorial : Tutorial
{
	public ReturningUserTutorial(string idIn, List<ObjectiveTarget> startObjectivesIn = null) : base (idIn, startObjectivesIn, null, true) 
	{}
	
	protected override void _Init() 
	{
		Brick basicBrick1 = Singleton<BrickManager>.Instance.CreateBrick(2, new Vector3(1.392832f, 8.179679f, 5));
		basicBrick1.shrink = 0f;
		basicBrick1.PlaceAsTutorialBrick();
		basicBrick1.transform.localRotation = Quaternion.Euler(0, 0, 157.3106f);
	}
	
	protected override void _CreateSteps() 
	{
		_AddWizardStep<TutorialWizardMoveInStep>();
		
		_AddPanelStep<TutorialPanelStep>(0);
		_AddPanelStep<TutorialPanelStep>(1);

		// Mana
		_AddPanelStep<TutorialShowManaStep>(2);
		// The continue option is hidden, so this step waits for the player to perform an undo.
		_AddPanelStep<TutorialUseUndoStep>(3).SetShowContinue(false);
		_AddPanelStep<TutorialPanelStep>(4);
		_AddPanelStep<TutorialRefillManaStep>(5);
		
		_AddPanelStep<TutorialPanelStep>(6);
		_AddPanelStep<TutorialPanelStep>(7);
		_AddPanelStep<TutorialPanelStep>(8);
		_AddPanelStep<TutorialPanelStep>(9);
		
		_AddPanelStep<TutorialPanelStep>(10);
		
		(_AddWizardStep<TutorialChangeOutfitStep>() as TutorialChangeOutfitStep).SetHat("HAT_DUTCH").SetOutFit("OUTFIT_DUTCH").SetMask("MASK_DUTCH");
		
		_AddPanelStep<TutorialPanelStep>(11);
		_AddWizardStep<TutorialWizardMoveOutStep>();
	}
}
