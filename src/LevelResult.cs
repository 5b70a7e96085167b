/// <summary>
/// Stars earned on one level, saved as Star{chapter}_{level}.
/// </summary>
public class LevelResult
{
    public int StarCount { get; set; }
}
