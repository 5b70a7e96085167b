/*
 * One config chapter: stars needed to unlock it and its maps.
 */
using System.Collections.Generic;

public class GroupLevel
{
    public int StarUnlock { get; set; }
    public List<string> ListLevels { get; set; }
}
