/*
 * Holds the player's progress in memory and in PlayerPrefs. For each chapter it keeps the highest
 * playable level, whether the chapter is unlocked, and each level's stars; it also keeps the
 * purchase flag and the language. Awake sizes every list to ConfigManager's chapters, so
 * ConfigManager must wake first. IAPManager changes ListUnlockedGroups in place and then calls
 * SaveResult, while SetLanguage saves the language on its own.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;

public class GameManager : MonoBehaviour
{
    #region Properties
    public static GameManager Instance { get; set; }

    public static Dictionary<ELanguage, string> LanguageTitles = new Dictionary<ELanguage, string>()
    {
        { ELanguage.English, "English" },
        { ELanguage.Vietnamese, "Tiếng Việt" }
    };

    public int SelectedGroupLevel { get; set; }
    public int SelectedLevel { get; set; }
    /// <summary>
    /// Highest playable level of each chapter
    /// </summary>
    public List<int> ListMaxLevels { get; set; }
    public List<GroupLevelResult> ListGroupLevelResults { get; set; }
    public List<bool> ListUnlockedGroups { get; set; }
    public bool IsPurchased { get; set; }
    public ELanguage Language { get; set; }

    /// <summary>
    /// Adds up every level's stars. TotalStar is three per level, so two chapters of six levels
    /// give 36.
    /// </summary>
    public int StarCount { get { return ListGroupLevelResults.Sum(g => g.ListLevelResults.Sum(l => l.StarCount)); } }
    public int TotalStar { get { return ListGroupLevelResults.Sum(g => g.ListLevelResults.Count) * 3; } }
    /// <summary>
    /// Chapter 0 always loads as unlocked, so this is at least 0 whenever there is a chapter.
    /// </summary>
    public int LastGroupLevelUnlocked { get { return ListUnlockedGroups.LastIndexOf(true); } }
    /// <summary>
    /// The last chapter whose StarUnlock the current stars reach, or -1 if none does.
    /// </summary>
    public int LastGroupLevelEnoughStar { get { return ConfigManager.Instance.ListGroupLevels.FindLastIndex(g => g.StarUnlock <= StarCount); } }
    #endregion

    #region Unity
    void Awake()
    {
        Instance = this;
        LoadResult();
    }
    #endregion

    #region Methods
    void LoadResult()
    {
        List<GroupLevel> group_levels = ConfigManager.Instance.ListGroupLevels;
        ListMaxLevels = new List<int>();
        ListUnlockedGroups = new List<bool>();
        ListGroupLevelResults = new List<GroupLevelResult>();
        for (int g = 0; g < group_levels.Count; g++)
        {
            // Missing keys read as 0: MaxLevel 0 leaves only the first level playable, and
            // Language 0 is English.
            ListMaxLevels.Add(PlayerPrefs.GetInt("MaxLevel" + g));
            // Chapter 0 is unlocked whatever was saved.
            ListUnlockedGroups.Add(g == 0 || PlayerPrefs.GetInt("Unlocked" + g) == 1);
            GroupLevelResult result = new GroupLevelResult { ListLevelResults = new List<LevelResult>() };
            for (int l = 0; l < group_levels[g].ListLevels.Count; l++)
            {
                result.ListLevelResults.Add(new LevelResult { StarCount = PlayerPrefs.GetInt(string.Format("Star{0}_{1}", g, l)) });
            }
            ListGroupLevelResults.Add(result);
        }
        IsPurchased = PlayerPrefs.GetInt("IsPurchased") == 1;
        // false keeps the loaded language from being written back.
        SetLanguage((ELanguage)PlayerPrefs.GetInt("Language"), false);
    }

    /// <summary>
    /// Writes the same keys that LoadResult reads, e.g. chapter 1, level 2 becomes Star1_2.
    /// Language is saved only through SetLanguage.
    /// </summary>
    public void SaveResult()
    {
        for (int g = 0; g < ListGroupLevelResults.Count; g++)
        {
            PlayerPrefs.SetInt("MaxLevel" + g, ListMaxLevels[g]);
            PlayerPrefs.SetInt("Unlocked" + g, ListUnlockedGroups[g] ? 1 : 0);
            for (int l = 0; l < ListGroupLevelResults[g].ListLevelResults.Count; l++)
            {
                PlayerPrefs.SetInt(string.Format("Star{0}_{1}", g, l), ListGroupLevelResults[g].ListLevelResults[l].StarCount);
            }
        }
        PlayerPrefs.SetInt("IsPurchased", IsPurchased ? 1 : 0);
        PlayerPrefs.Save();
    }

    public bool CheckChapterUnlocked(int group_index)
    {
        return ListUnlockedGroups[group_index];
    }

    public void SetLanguage(ELanguage language, bool save)
    {
        Language = language;
        // Localization receives the enum name, "English" or "Vietnamese".
        Localization.language = language.ToString();
        if (save)
        {
            PlayerPrefs.SetInt("Language", (int)language);
            PlayerPrefs.Save();
        }
    }

    public void SendAnalytics(string event_name, Dictionary<string, object> data)
    {
        Analytics.CustomEvent(event_name, data);
    }
    #endregion
}
