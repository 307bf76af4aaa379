/*
 * A serializable ConstantPicker subclass that adds no members, giving sub menus their own type.
 */
using System;
using UnityEngine;

[Serializable]
public class SubMenuPicker : ConstantPicker
{
}
