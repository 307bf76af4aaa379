/*
 * Builds unlock conditions for wardrobe items, then registers masks, outfits and hats with
 * WardrobeManager. Four Objective instances are created first because the registrations take them
 * as constructor arguments. Two legendary objectives test the WORLD_1 to WORLD_5 vars, a
 * graduation objective tests TUTORIAL_ENDLESS, and a Dutch objective tests RESTORED_SAVE_DATA.
 * Each objective object is shared rather than copied: the Dutch one gates a mask, an outfit and a
 * hat, and the legendary pair gates the legendary mask, outfit and hat.
 */
using System.Collections.Generic;

public class InitWardrobeCommand : AbstractCommand
{
	public InitWardrobeCommand() : base(null, null)
	{
	}
	
	public override void Execute()
	{
		// Each target compares one world var, named with the ids InitWorldsCommand registers,
		// against 1 using greater-than-or-equal: a value of 1 or more passes and 0 fails.
		List<ObjectiveTarget> bases = new List<ObjectiveTarget>();
		bases.Add(new ObjectiveVarTarget("WORLD_1", 1, ComparisonType.GREATER_THAN_OR_EQUAL, false, null, ValueDirection.FREE));
		bases.Add(new ObjectiveVarTarget("WORLD_2", 1, ComparisonType.GREATER_THAN_OR_EQUAL, false, null, ValueDirection.FREE));
		bases.Add(new ObjectiveVarTarget("WORLD_3", 1, ComparisonType.GREATER_THAN_OR_EQUAL, false, null, ValueDirection.FREE));
		bases.Add(new ObjectiveVarTarget("WORLD_4", 1, ComparisonType.GREATER_THAN_OR_EQUAL, false, null, ValueDirection.FREE));
		bases.Add(new ObjectiveVarTarget("WORLD_5", 1, ComparisonType.GREATER_THAN_OR_EQUAL, false, null, ValueDirection.FREE));
		
		// All five world targets go into this single objective; how they combine is decided inside
		// Objective.
		Objective legendaryMaskActive = new Objective("MASK_LEGENDARY_ACTIVE", true);
		
		foreach (ObjectiveTarget target in bases)
			legendaryMaskActive.AddTarget(target);
		
		// A fresh list is built for the same five worlds with the threshold raised to 2. For
		// example, WORLD_3 at 1 meets each target of the active objective but not the matching
		// unlock target.
		bases = new List<ObjectiveTarget>();
		bases.Add(new ObjectiveVarTarget("WORLD_1", 2, ComparisonType.GREATER_THAN_OR_EQUAL, false, null, ValueDirection.FREE));
		bases.Add(new ObjectiveVarTarget("WORLD_2", 2, ComparisonType.GREATER_THAN_OR_EQUAL, false, null, ValueDirection.FREE));
		bases.Add(new ObjectiveVarTarget("WORLD_3", 2, ComparisonType.GREATER_THAN_OR_EQUAL, false, null, ValueDirection.FREE));
		bases.Add(new ObjectiveVarTarget("WORLD_4", 2, ComparisonType.GREATER_THAN_OR_EQUAL, false, null, ValueDirection.FREE));
		bases.Add(new ObjectiveVarTarget("WORLD_5", 2, ComparisonType.GREATER_THAN_OR_EQUAL, false, null, ValueDirection.FREE));
		
		Objective legendaryMaskUnlock = new Objective("MASK_LEGENDARY_UNLOCK", true);
		
		foreach (ObjectiveTarget target in bases)
			legendaryMaskUnlock.AddTarget(target);
		
		Objective graduationActive = new Objective("GRADUATION_ACTIVE", true);
		graduationActive.AddTarget(new ObjectiveBoolVarTarget("TUTORIAL_ENDLESS", true, ComparisonType.EQUAL, null));
		
		Objective hatDutchActive = new Objective("HAT_DUTCH_ACTIVE", true);
		// RESTORED_SAVE_DATA is registered false in InitVarsCommand, so this target fails until
		// that var becomes true.
		hatDutchActive.AddTarget(new ObjectiveBoolVarTarget("RESTORED_SAVE_DATA", true, ComparisonType.EQUAL, null));
		
		// register masks
		Singleton<WardrobeManager>.Instance.RegisterMask(new Mask("MASK_DEFAULT", 0, false, null, null, false));
		Singleton<WardrobeManager>.Instance.RegisterMask(new Mask("MASK_FEMALE", 0, false, null, null, false));
		Singleton<WardrobeManager>.Instance.RegisterMask(new Mask("MASK_DUTCH", 0, false, hatDutchActive, null, false));
		Singleton<WardrobeManager>.Instance.RegisterMask(new Mask("MASK_PRO", 400, false, null, null, false));
		Singleton<WardrobeManager>.Instance.RegisterMask(new Mask("MASK_SMOKING", 1000, false, null, null, false));
		Singleton<WardrobeManager>.Instance.RegisterMask(new Mask("MASK_LEPRECHAUN", 1800, false, null, null, false));
		Singleton<WardrobeManager>.Instance.RegisterMask(new Mask("MASK_LEGENDARY", 0, false, legendaryMaskActive, legendaryMaskUnlock, false));
		
		// register outfits
		Singleton<WardrobeManager>.Instance.RegisterOutfit(new Outfit("OUTFIT_DEFAULT", 0, null, null, false));
		Singleton<WardrobeManager>.Instance.RegisterOutfit(new Outfit("OUTFIT_FEMALE", 0, null, null, false));
		Singleton<WardrobeManager>.Instance.RegisterOutfit(new Outfit("OUTFIT_DUTCH", 0, hatDutchActive, null, false));
		Singleton<WardrobeManager>.Instance.RegisterOutfit(new Outfit("OUTFIT_PRO", 2500, null, null, false));
		Singleton<WardrobeManager>.Instance.RegisterOutfit(new Outfit("OUTFIT_SMOKING", 3200, null, null, false));
		Singleton<WardrobeManager>.Instance.RegisterOutfit(new Outfit("OUTFIT_LEPRECHAUN", 5000, null, null, false));
		Singleton<WardrobeManager>.Instance.RegisterOutfit(new Outfit("OUTFIT_LEGENDARY", 0, legendaryMaskActive, legendaryMaskUnlock, false));
		
		// register hats
		Singleton<WardrobeManager>.Instance.RegisterHat(new Hat("NONE", 0, null, null, false));
		Singleton<WardrobeManager>.Instance.RegisterHat(new Hat("HAT_FEMALE", 0, null, null, false));
		Singleton<WardrobeManager>.Instance.RegisterHat(new Hat("HAT_DUTCH", 0, hatDutchActive, null, false));
		Singleton<WardrobeManager>.Instance.RegisterHat(new Hat("GRADUATION", 0, graduationActive, null, false));
		Singleton<WardrobeManager>.Instance.RegisterHat(new Hat("HAT_POINTY_ORANGE", 450, null, null, false));
		Singleton<WardrobeManager>.Instance.RegisterHat(new Hat("HAT_PRO", 7500, null, null, false));
		Singleton<WardrobeManager>.Instance.RegisterHat(new Hat("HAT_SMOKING", 10000, null, null, false));
		Singleton<WardrobeManager>.Instance.RegisterHat(new Hat("HAT_LEPRECHAUN", 15000, null, null, false));
		Singleton<WardrobeManager>.Instance.RegisterHat(new Hat("HAT_LEGENDARY", 0, legendaryMaskActive, legendaryMaskUnlock, false));
	}
}
