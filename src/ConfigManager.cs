/*
 * Reads the chapter list from the Config/GroupLevels text asset on Awake, so GameManager,
 * IAPManager and Scene can size their data by it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ConfigManager : MonoBehaviour
{
    public static ConfigManager Instance { get; set; }
    public List<GroupLevel> ListGroupLevels { get; set; }

    /// <summary>
    /// Config/GroupLevels: a line a chapter, its StarUnlock then its map names.
    /// </summary>
    void Awake()
    {
        Instance = this;
        ListGroupLevels = new List<GroupLevel>();
        TextAsset config = Resources.Load("Config/GroupLevels") as TextAsset;
        // Each line is trimmed, so a trailing \r does not stay on the last map name. Lines with
        // fewer than two values, such as blank ones, are skipped. For example, "10,a,b" gives
        // StarUnlock 10 with maps a and b.
        foreach (string line in config.text.Split('\n'))
        {
            string[] values = line.Trim().Split(',');
            if (values.Length > 1)
            {
                ListGroupLevels.Add(new GroupLevel { StarUnlock = int.Parse(values[0]), ListLevels = values.Skip(1).ToList() });
            }
        }
    }
}
