/*
 * Triangulate walks the outline counter-clockwise, cuts off one ear per round and emits its three
 * corners until three points remain, which form the last triangle. Area fixes the winding, and
 * Cross decides both the convex-corner test and the point-in-triangle test. For example, Scene's
 * five-point Block outline gives [1,2,3, 0,1,3, 0,3,4].
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ear clipping: cuts a simple outline, convex or concave, into triangles given as indices into its points.
/// </summary>
public class Triangulator
{
    private Vector2[] Points { get; set; }

    public Triangulator(Vector2[] points)
    {
        Points = points;
    }

    public int[] Triangulate()
    {
        List<int> indices = new List<int>();
        List<int> remaining = new List<int>();
        for (int i = 0; i < Points.Length; i++)
        {
            remaining.Add(i);
        }
        // Ears are found on a counter-clockwise outline.
        if (Area() < 0)
        {
            // Only the walk order is reversed; the emitted indices still refer to Points as given.
            remaining.Reverse();
        }

        while (remaining.Count > 3)
        {
            int ear = -1;
            for (int i = 0; i < remaining.Count && ear < 0; i++)
            {
                if (IsEar(remaining, i))
                {
                    ear = i;
                }
            }
            // If no corner qualifies, the loop stops and the remaining points produce no
            // triangles. Fewer than three points give an empty array.
            if (ear < 0)
            {
                break;
            }
            int count = remaining.Count;
            indices.AddRange(new int[] { remaining[(ear + count - 1) % count], remaining[ear], remaining[(ear + 1) % count] });
            remaining.RemoveAt(ear);
        }
        if (remaining.Count == 3)
        {
            indices.AddRange(remaining);
        }
        return indices.ToArray();
    }

    private float Area()
    {
        float area = 0;
        for (int i = 0; i < Points.Length; i++)
        {
            Vector2 p = Points[i], q = Points[(i + 1) % Points.Length];
            // Shoelace sum: positive when the points run counter-clockwise, e.g. +3 for the Block
            // outline.
            area += p.x * q.y - q.x * p.y;
        }
        return area / 2;
    }

    private static float Cross(Vector2 a, Vector2 b, Vector2 c)
    {
        // Positive when c lies left of the line a→b, and zero when the three points are collinear.
        return (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
    }

    private bool IsEar(List<int> remaining, int index)
    {
        int count = remaining.Count;
        Vector2 a = Points[remaining[(index + count - 1) % count]], b = Points[remaining[index]], c = Points[remaining[(index + 1) % count]];
        // A reflex or straight corner cannot be an ear.
        if (Cross(a, b, c) <= 0)
        {
            return false;
        }
        // No other point of the outline may lie inside the ear.
        for (int i = 0; i < count; i++)
        {
            Vector2 p = Points[remaining[i]];
            // A point on an edge counts as inside. In the Block outline, (1,1) lies on the closing
            // edges of corners 0 and 1, so corner 2 is the first ear.
            if (i != index && i != (index + 1) % count && i != (index + count - 1) % count && Cross(a, b, p) >= 0 && Cross(b, c, p) >= 0 && Cross(c, a, p) >= 0)
            {
                return false;
            }
        }
        return true;
    }
}
