/*
 * An inspector slot that picks a sub menu for a shop list header.
 */
using UnityEngine;

public class ShopListHeader : MonoBehaviour {
	public SubMenuPicker menuPicker = new SubMenuPicker();
}
