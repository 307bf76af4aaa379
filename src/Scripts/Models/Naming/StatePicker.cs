/*
 * A serializable ConstantPicker subclass that adds no members, giving states their own type.
 */
using System;
using UnityEngine;

[Serializable]
public class StatePicker : ConstantPicker
{
}
