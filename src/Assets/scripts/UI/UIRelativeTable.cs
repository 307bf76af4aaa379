/*
 * Lays out its child transforms in a grid whose cells follow each child's own widget bounds,
 * scaled by its localScale. Column widths and row heights come from the bounds of their members.
 * Reposition rebuilds the cached child list and runs the layout, then optionally refreshes an
 * enclosing scroll view or panel and calls onReposition. Setting repositionNow, or calling
 * Reposition before Start, defers the layout to LateUpdate.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("NGUI/Interaction/Table")]
[ExecuteInEditMode]
public class UIRelativeTable : UIWidgetContainer
{
    public delegate void OnReposition();

    public enum Direction
    {
        Down,
        Up,
    }

    public int columns = 0;
    public Vector2 padding = Vector2.zero;
    public Direction direction = Direction.Down;
    public bool sorted = false;
    public bool repositionNow = false;
    public bool hideInactive = true;
    public bool keepWithinPanel = false;

    public OnReposition onReposition;

    /// <summary>
    /// These are found in Start only when keepWithinPanel is set; otherwise both stay null and no
    /// constraining happens.
    /// </summary>
    UIPanel mPanel;
    UIScrollView mDrag;
    bool mStarted = false;
    List<Transform> mChildren = new List<Transform>();

    public static int SortByName(Transform a, Transform b)
    {
        return string.Compare(a.name, b.name);
    }

    /// <summary>
    /// The list is cached and built only when empty; Reposition clears it first, so each layout
    /// sees the current children. When hideInactive is set, inactive children are left out.
    /// </summary>
    public List<Transform> children
    {
        get
        {
            if (mChildren.Count == 0)
            {
                Transform myTrans = transform;
                mChildren.Clear();

                for (int i = 0; i < myTrans.childCount; ++i)
                {
                    Transform child = myTrans.GetChild(i);
                    if (child && child.gameObject)
                    {
                        if (!hideInactive || NGUITools.GetActive(child.gameObject))
                        {
                            mChildren.Add(child);
                        }
                    }
                }
                if (sorted) mChildren.Sort(UIRelativeTable.SortByName);
            }
            return mChildren;
        }
    }

    void RepositionVariableSize(List<Transform> children)
    {
        float x = 0f;
        float y = 0f;

        float maxX = 0f;
        float maxY = 0f;

        // Rows are the child count divided by columns, plus one: 5 children in 2 columns give 3
        // rows, and so do 4. A columns value of 0 puts every child in one row.
        int rows = columns > 0 ? children.Count / columns + 1 : 1;
        int cols = columns > 0 ? columns : children.Count;

        Bounds[,] bounds = new Bounds[rows, cols];
        // The per-column and per-row bounds start as zero-size bounds at the origin and grow to
        // cover each member.
        Bounds[] boundsForCols = new Bounds[cols];
        Bounds[] boundsForRows = new Bounds[rows];

        int col = 0;
        int row = 0;

        for (int i = 0, imax = children.Count; i < imax; ++i)
        {
            Transform t = children[i];
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t);

            Vector3 scale = t.localScale;
            b.min = Vector3.Scale(b.min, scale);
            b.max = Vector3.Scale(b.max, scale);

            bounds[row, col] = b;
            boundsForCols[col].Encapsulate(b);
            boundsForRows[row].Encapsulate(b);

            if (++col >= columns && columns > 0)
            {
                col = 0;
                row++;
            }
        }

        col = 0;
        row = 0;

        for (int i = 0, imax = children.Count; i < imax; ++i)
        {
            Transform t = children[i];
            Bounds b = bounds[row, col];
            Bounds colBounds = boundsForCols[col];
            Bounds rowBounds = boundsForRows[row];


            Vector2 finalOffset = Vector2.zero;

            // A UITableOffset on the child or below it shifts the child's position by its offset.
            UITableOffset offsetComponent = t.gameObject.GetComponentInChildren<UITableOffset>();
            if (offsetComponent != null)
            {
                finalOffset = offsetComponent.offset;
            }

            Vector3 pos = t.localPosition;
            pos.x = x + b.extents.x - b.center.x + finalOffset.x;
            // x is the running column start. The extents and center terms place the child's bounds
            // relative to that start, and padding.x is then added.
            pos.x += b.min.x - colBounds.min.x + padding.x;
            
            if (direction == Direction.Down)
            {
                pos.y = -y - b.extents.y - b.center.y - finalOffset.y;
                // Down stacks rows below zero; the half-difference term centers a shorter child
                // within its row's height.
                pos.y += ((b.max.y - b.min.y) - (rowBounds.max.y - rowBounds.min.y)) * 0.5f - padding.y;
            }
            else
            {
                pos.y = y + b.extents.y - b.center.y + finalOffset.y;
                pos.y -= ((b.max.y - b.min.y) - (rowBounds.max.y - rowBounds.min.y)) * 0.5f - padding.y;
            }
            // The column start advances by that column's width plus padding on both sides: widths
            // 100 and 80 with a padding.x of 5 put the second column at 110.
            x += (colBounds.max.x - colBounds.min.x) + padding.x * 2f;

            t.localPosition = pos;

            if (++col >= columns && columns > 0)
            {
                col = 0;
                row++;
                x = 0f;
                // The next row starts below this one by its height, twice padding.y, and the y
                // offset of the row's last child.
                y += rowBounds.size.y + padding.y * 2f + finalOffset.y;
            }
        }
    }

    public void Reposition()
    {
        // Before Start, the request is queued for LateUpdate instead.
        if (mStarted)
        {
            Transform myTrans = transform;
            mChildren.Clear();
            List<Transform> ch = children;

            if (ch.Count > 0) RepositionVariableSize(ch);

            if (mDrag != null)
            {
                mDrag.UpdateScrollbars(true);
                mDrag.RestrictWithinBounds(true);
            }
            else if (mPanel != null)
            {
                mPanel.ConstrainTargetToBounds(myTrans, true);
            }
            if (onReposition != null) onReposition();
        }
        else repositionNow = true;
    }

    void Start()
    {
        mStarted = true;
        if (keepWithinPanel)
        {
            mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
            mDrag = NGUITools.FindInParents<UIScrollView>(gameObject);
        }
        Reposition();
    }

    void LateUpdate()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }
}
