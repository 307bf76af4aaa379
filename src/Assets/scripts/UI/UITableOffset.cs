/*
 * Holds a per-child x,y offset that UIRelativeTable adds when placing that child.
 */
using UnityEngine;

public class UITableOffset : MonoBehaviour
{
    public Vector2 offset;
}
