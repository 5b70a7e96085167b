// Stand-ins for the Unity services that the game's scripts call: PlayerPrefs, kept in a plain text file
// in the working folder, and the sign-in/achievements (Social) and analytics services, which only print
// what they are given.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
  public static class PlayerPrefs
  {
    const string FileName = "PlayerPrefs.txt";
    static Dictionary<string, string> values;

    static Dictionary<string, string> Values
    {
      get
      {
        if (values == null)
        {
          values = File.Exists(FileName) ? File.ReadAllLines(FileName).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
        }
        return values;
      }
    }

    public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }
    public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
    public static void Save() { File.WriteAllLines(FileName, Values.Select(p => p.Key + "\t" + p.Value)); }

    public static void DeleteAll()
    {
      values = new Dictionary<string, string>();
      Save();
    }
  }

  public static class Social
  {
    public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
    {
      Debug.Log(string.Format("Social.ReportProgress {0} {1}", achievementID, progress));
    }

    public static void ReportScore(long score, string board, Action<bool> callback)
    {
      Debug.Log(string.Format("Social.ReportScore {0} {1}", board, score));
    }
  }
}

namespace UnityEngine.Analytics
{
  public static class Analytics
  {
    public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
    {
      Debug.Log("Analytics " + customEventName + " " + string.Join(" ", eventData.Select(p => p.Key + "=" + p.Value)));
    }
  }
}
