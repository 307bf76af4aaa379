/*
 * Teaches mana with powerups turned off, starting from one brick placed at a fixed position and
 * rotation. After the mana display is shown, the player must use an undo, since that step hides
 * the continue option. A panel then explains the mana refill before the wizard leaves.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManaTutorial : Tutorial
{
	public ManaTutorial(string idIn, List<ObjectiveTarget> startObjectivesIn = null) : base (idIn, startObjectivesIn, null, false)
	{
		_powerupsEnabled = false;
	}
	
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
		_AddPanelStep<TutorialShowManaStep>(1);
		_AddPanelStep<TutorialUseUndoStep>(2).SetShowContinue(false);
		_AddPanelStep<TutorialPanelStep>(3).SetEffectEvent(EffectEvent.TUTORIAL_MASTER_SPEAK_HAPPY);
		
		_AddPanelStep<TutorialRefillManaStep>(4);
		_AddWizardStep<TutorialWizardMoveOutStep>();
	}
}
