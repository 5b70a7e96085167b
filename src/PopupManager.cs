/*
 * Parents popups under itself; Program.Find ranks objects under it first.
 */
using UnityEngine;

public class PopupManager : MonoBehaviour
{
    public static PopupManager instance;

    void Awake()
    {
        instance = this;
    }

    public void Add(GameObject popup)
    {
        popup.transform.parent = transform;
    }
}
