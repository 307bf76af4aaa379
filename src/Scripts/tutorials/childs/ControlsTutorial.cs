/*
 * Teaches the basic controls with powerups, undos, health and mana turned off. Two bricks are
 * placed at fixed positions and rotations. Steps are then added in order: the wizard enters, intro
 * panels show, a brick spawns, the player moves, rotates, drops and places it, the tutorial waits
 * for a fallen brick, the health display is shown, the game starts and the wizard leaves. The
 * numbers passed to the panel steps are panel indexes, counting up from 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControlsTutorial:Tutorial 
{
	public ControlsTutorial(string idIn, List<ObjectiveTarget> startObjectivesIn = null) : base (idIn, startObjectivesIn, null, false) 
	{
		_powerupsEnabled = false;
		_undosEnabled = false;
		_healthEnabled = false;
		_manaEnabled = false;
	}
	
	protected override void _Init() 
	{
		Brick basicBrick1 = Singleton<BrickManager>.Instance.CreateBrick(2, new Vector3(1.392832f, 8.179679f, 5));
		basicBrick1.shrink = 0f;
		basicBrick1.PlaceAsTutorialBrick();
		basicBrick1.transform.localRotation = Quaternion.Euler(0, 0, 157.3106f);
		
		Brick basicBrick2 = Singleton<BrickManager>.Instance.CreateBrick(6, new Vector3(-1.754022f, 8.341065f, 5));
		basicBrick2.shrink = 0f;
		basicBrick2.PlaceAsTutorialBrick();
		basicBrick2.transform.localRotation = Quaternion.Euler(0, 0, 34.1139f);
	}
	
	protected override void _CreateSteps() 
	{
		_AddWizardStep<TutorialWizardMoveInStep>();
		
		_AddPanelStep<TutorialPanelStep>(0);
		_AddPanelStep<TutorialPanelStep>(1);
		_AddPanelStep<TutorialPanelStep>(2);
		
		_AddWizardStep<TutorialSpawnBrickStep>();

		// The move, rotate and drop steps each hide the continue option, and the latter two also
		// set the happy speaking effect.
		_AddPanelStep<TutorialMoveBrickStep>(3).SetShowContinue(false);
		_AddPanelStep<TutorialRotateBrickStep>(4).SetShowContinue(false).SetEffectEvent(EffectEvent.TUTORIAL_MASTER_SPEAK_HAPPY);
		_AddPanelStep<TutorialDropBrickStep>(5).SetShowContinue(false).SetEffectEvent(EffectEvent.TUTORIAL_MASTER_SPEAK_HAPPY);
		
		_AddStep<TutorialPlaceBrickStep>();
		_AddPanelStep<TutorialPanelStep>(6).SetEffectEvent(EffectEvent.TUTORIAL_MASTER_SPEAK_HAPPY);
		
		_AddWizardStep<TutorialWaitForFallenBrickStep>();
		
		_AddPanelStep<TutorialShowHealthStep>(7);
		_AddPanelStep<TutorialPanelStep>(8);
		
		_AddWizardStep<TutorialStartGameStep>();
		(_AddWizardStep<TutorialWizardMoveOutStep>() as TutorialWizardMoveStep).updateYPosition = false;
	}
}
