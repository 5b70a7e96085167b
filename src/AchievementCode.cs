/// <summary>
/// Achievements that GoogleServiceManager maps to their achievement ids.
/// </summary>
public enum AchievementCode
{
    Resilience, Perfectionist
}
