/*
 * Star results of one chapter, one LevelResult per map, in order.
 */
using System.Collections.Generic;

public class GroupLevelResult
{
    public List<LevelResult> ListLevelResults { get; set; }
}
