/*
 * Helpers: DoAction runs an action after a delay through a GameManager coroutine, and
 * ScrollViewMove centres a scroll view on an item.
 */
using System;
using System.Collections;
using UnityEngine;

public static class AppUtils
{
    public static void DoAction(Action action, float delay)
    {
        GameManager.Instance.StartCoroutine(CoDoAction(action, delay));
    }

    static IEnumerator CoDoAction(Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        action();
    }

    /// <summary>
    /// Brings the item to the centre of the view.
    /// </summary>
    public static void ScrollViewMove(UIScrollView scroll_view, Vector3 item_position, bool smooth)
    {
        // The view moves opposite the item along x and keeps its y: an item at x 1200 puts the
        // view at -1200. Smooth mode tweens there over 0.3 s.
        Vector3 position = new Vector3(-item_position.x, scroll_view.transform.localPosition.y, 0);
        if (smooth)
        {
            TweenPosition.Begin(scroll_view.gameObject, 0.3f, position);
        }
        else
        {
            scroll_view.transform.localPosition = position;
        }
    }
}
