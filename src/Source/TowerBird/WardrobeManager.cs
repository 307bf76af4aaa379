/*
 * Registers hats, outfits and masks in lists, in registration order, and in maps keyed by var
 * name. It resolves each current selection by reading that category's Selected var from VarManager
 * and looking the name up. A name that is not registered resolves to null, which Init replaces
 * with the category's default, so Init belongs after registration.
 */
using UnityEngine;
using System.Collections;

public class WardrobeManager : Singleton<WardrobeManager>
{
	private ArrayList _hats = new ArrayList();
	private ArrayList _outfits = new ArrayList();
	private ArrayList _masks = new ArrayList();
	private Hashtable _hatMap = new Hashtable();
	private Hashtable _outfitMap = new Hashtable();
	private Hashtable _maskMap = new Hashtable();
	
	private void Start()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	// select the defaults where nothing (or nothing known) is selected
	public void Init()
	{
		if (selectedHat == null)
			Singleton<VarManager>.Instance.SetVar<string>("SelectedHat", HatName.NONE);
		
		if (selectedOutfit == null)
			Singleton<VarManager>.Instance.SetVar<string>("SelectedOutfit", OutfitName.DEFAULT);
		
		if (selectedMask == null)
			Singleton<VarManager>.Instance.SetVar<string>("SelectedMask", MaskName.DEFAULT);
	}
	
	public void RegisterHat(Hat hat)
	{
		_hats.Add(hat);
		// A second hat with the same var name replaces the first in the map, but both stay in the
		// list.
		_hatMap[hat.varName] = hat;
	}
	
	public void RegisterOutfit(Outfit outfit)
	{
		_outfits.Add(outfit);
		_outfitMap[outfit.varName] = outfit;
	}
	
	public void RegisterMask(Mask mask)
	{
		_masks.Add(mask);
		_maskMap[mask.varName] = mask;
	}
	
	public ArrayList hats { get { return _hats; } }
	public ArrayList outfits { get { return _outfits; } }
	public ArrayList masks { get { return _masks; } }
	
	public Hat selectedHat
	{
		get { return _hatMap[Singleton<VarManager>.Instance.GetVar<string>("SelectedHat")] as Hat; }
	}
	
	public Outfit selectedOutfit
	{
		get { return _outfitMap[Singleton<VarManager>.Instance.GetVar<string>("SelectedOutfit")] as Outfit; }
	}
	
	public Mask selectedMask
	{
		get { return _maskMap[Singleton<VarManager>.Instance.GetVar<string>("SelectedMask")] as Mask; }
	}
}
