/*
 * Shows a text menu item through the base renderer, then tints its label with the color of the
 * item taken as a ColoredMenuTextItem.
 */
using UnityEngine;

public class ColoredTextItemRenderer : TextItemRenderer
{
    public override void SetData(DataItem item)
    {
        _menuItem = item;
		
        base.SetData(item);
		
        _label.color = coloredTextItem.color;
    }
	
    private ColoredMenuTextItem coloredTextItem
    {
        get
        {
            return _menuItem as ColoredMenuTextItem;
        }
    }
}
