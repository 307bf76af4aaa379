/*
 * Builds the "Outfits" menu group with mask, outfit and hat sections, each under a colored
 * divider. WardrobeManager's items are added directly as menu items, and the group is then
 * registered with MenuManager.
 */
using System.Collections;
using UnityEngine;

public class InitWardrobeMenuCommand : AbstractCommand
{
	public InitWardrobeMenuCommand() : base()
	{
		
	}
	
	public override void Execute()
	{
		MenuGroup wardrobeGroup = new MenuGroup("Outfits");
		
		wardrobeGroup.AddMenuItem(new MenuDivider("MASKS", "BlueDivider"));
		ArrayList masks = WardrobeManager.Instance.masks;
		// The foreach casts each ArrayList element, so an element of any other type throws
		// InvalidCastException.
		foreach(Mask item in masks)
		{
			wardrobeGroup.AddMenuItem(item);
		}

		wardrobeGroup.AddMenuItem(new MenuDivider("OUTFITS", "RedDivider"));
		ArrayList robes = WardrobeManager.Instance.outfits;
		foreach(Outfit item in robes)
		{
			wardrobeGroup.AddMenuItem(item);
		}
		
		wardrobeGroup.AddMenuItem(new MenuDivider("HATS", "OrangeDivider"));
		ArrayList hats = WardrobeManager.Instance.hats;
		foreach(Hat item in hats)
		{
			wardrobeGroup.AddMenuItem(item);
		}
		
		MenuManager.Instance.AddMenuGroup(wardrobeGroup);
	}

}
