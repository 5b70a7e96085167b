using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Điều khiển cửa
/// </summary>
public class CongTacController : MonoBehaviour {
    /// <summary>
    /// Holds the names of beams currently inside the trigger. Duplicates are allowed, and the doors
    /// close only when the list empties.
    /// </summary>
    List<string> ListObjectNames { get; set; }

    void Awake()
    {
        ListObjectNames = new List<string>();
    }
    public int ID;//ID cong tac

    /// <summary>
    /// Có tia sáng vào thi mở cánh cửa
    /// </summary>
    public List<CuaKhoaController> ListCuaKhoas { get; set; }

    

    /// <summary>
    /// DoOpen runs on every beam entry, even when the doors are already open. ListCuaKhoas must be
    /// assigned before any trigger fires.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Reflect") || other.gameObject.layer == LayerMask.NameToLayer("Refract"))
        {
            ProcessParentObject(other.gameObject.name);
            ListObjectNames.Add(other.gameObject.name);
            DoOpen();
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // The layer is not checked on exit, and names that were never added are ignored.
        int index = ListObjectNames.IndexOf(other.gameObject.name);
        if (index >= 0)
        {
            ListObjectNames.RemoveAt(index);
            if (ListObjectNames.Count == 0)
            {
                DoClose();
            }
        }
    }

    /// <summary>
    /// A stored name contained in a longer new name, for example "Beam" inside "Beam(Clone)", is dropped
    /// so the new entry replaces it. Only the last match is removed.
    /// </summary>
    void ProcessParentObject(string new_name)
    {
        int removed_index = -1;
        foreach (string name in ListObjectNames)
        {
            if (new_name != name && new_name.Contains(name))
            {
                removed_index = ListObjectNames.IndexOf(name);
            }
        }
        if (removed_index >= 0)
        {
            ListObjectNames.RemoveAt(removed_index);
        }
    }

    public void DoOpen()
    {
        // Sprite 0 shows the open state and sprite 1 the closed state.
        GetComponent<SpriteRenderer>().sprite = InGameController.Instance.ListCongTacSprites[0];

        foreach(CuaKhoaController cua in ListCuaKhoas)
        {
            cua.DoAction(true);
        }
    }

    public void DoClose()
    {
        GetComponent<SpriteRenderer>().sprite = InGameController.Instance.ListCongTacSprites[1];
        foreach (CuaKhoaController cua in ListCuaKhoas)
        {
            cua.DoAction(false);
        }
    }

}
