/*
 * A menu text item that also carries a colour fixed at construction.
 */
using UnityEngine;

public class ColoredMenuTextItem : MenuTextItem {
	
	private Color _color;
	
	public ColoredMenuTextItem(string textIn, Color colorIn, string idIn) : base(textIn, idIn) {
		_color = colorIn;
	}

	public Color color {
		get {
			return _color;
		}
	}
}
