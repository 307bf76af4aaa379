/*
 * Renders a WorldUnlockItem: SetData fills the label with localized text looked up by the item's
 * varName plus WORLD_UNLOCKED or WORLD_LOCKED, then adds an icon under IconContainer.
 */
using UnityEngine;

public class WorldUnlockItemRenderer : MenuItemRenderer {
	private UILabel label;

	protected GameObject iconContainer;

	protected WorldUnlockItem worldUnlockItem{
		get{ return _menuItem as WorldUnlockItem; }
	}

	protected override void _Init(){
		// Link up 
		label = ZentaVel.FindInChildrenByName<UILabel>(gameObject, "Label");
		iconContainer = ZentaVel.FindChildByName(gameObject, "IconContainer");
	}

	protected override void _Cleanup () {
	}

	public override void SetData(DataItem menuItem){
		base.SetData(menuItem);

		if(label != null){
			if(worldUnlockItem.unlocked){
				label.text = Singleton<LanguageManager>.Instance.GetById(worldUnlockItem.varName + "WORLD_UNLOCKED");
			} else {
				label.text = Singleton<LanguageManager>.Instance.GetById(worldUnlockItem.varName + "WORLD_LOCKED");
			}
		}
		
		_AddIcon();
	}

	protected virtual void _AddIcon(){
		string iconResourcePath;
		if(worldUnlockItem.unlocked){
			// Unlocked items use their own varName + "_ICON" resource, locked ones share
			// LOCKED_ICON.
			iconResourcePath = Singleton<ResourceManager>.Instance.GetResourceByName(worldUnlockItem.varName + "_ICON");
		} else {
			iconResourcePath = Singleton<ResourceManager>.Instance.GetResourceByName("LOCKED_ICON");
		}
		
		// With no resource path, no icon is added.
		if(iconResourcePath != null){
			GameObject iconGO = NGUITools.AddChild(iconContainer, (GameObject)Resources.Load(iconResourcePath, typeof(GameObject)));
			_RemoveUIPanels(iconGO);
			// Puts the icon on this renderer's layer so it is drawn with the rest of the item.
			ZentaVel.SetLayerRecursively(iconGO, gameObject.layer);
		}
	}
}
