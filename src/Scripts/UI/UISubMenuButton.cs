/*
 * Holds only the chosen sub-menu name, which sub-menu notification icons read from their parent
 * button.
 */
using UnityEngine;

public class UISubMenuButton : MonoBehaviour {
	public SubMenuPicker subMenu = new SubMenuPicker();
}
