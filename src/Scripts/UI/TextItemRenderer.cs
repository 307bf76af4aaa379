/*
 * Shows a MenuTextItem's text in the child UILabel named "Label", which is found once during
 * _Init. SetData stores the item and copies its text, so _Init must run first.
 */
using UnityEngine;

public class TextItemRenderer : MenuItemRenderer {

	protected UILabel _label;
	
	// ================================================================================================================
	// INIT -------------------------------------------------------------------------------------------------------------
	
	protected override void _Init() {
		base._Init();
		_label = ZentaVel.FindInChildrenByName<UILabel>(gameObject, "Label");
	}
	
	// ================================================================================================================
	// INTERACTION ------------------------------------------------------------------------------------------------------
	
	public override void SetData(DataItem item) {
		_menuItem = item;
		_label.text = textItem.text;
	}
	
	// ================================================================================================================
	// ACCESSORS --------------------------------------------------------------------------------------------------------
	
	private MenuTextItem textItem {
		// Null for any data item that is not a MenuTextItem, in which case reading text in SetData
		// throws.
		get { return _menuItem as MenuTextItem; }
	}
}
