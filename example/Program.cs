// The console player: loads the scene, then plays the commands read from standard input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the player at a fixed step of 1/30 s, so 30 frames make one second of game time.
/// </summary>
public static class Program
{
  const float FrameTime = 1f / 30;

  public static void Main()
  {
    Load();
    string line;
    while ((line = Console.ReadLine()) != null)
    {
      Run(line);
    }
  }

  // The scene, and the player's first frame.
  public static void Load()
  {
    Scene.Load();
    PlayerLoop.Frame(FrameTime);
  }

  /// <summary>
  /// Splits on spaces and drops empty words, so words[0] is the command. Key, click, enter, exit
  /// and hit fall through to one frame, so their effect is processed. Wait, show, blank lines,
  /// unknown commands and unfound objects return without a frame.
  /// </summary>
  public static void Run(string line)
  {
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    switch (words.FirstOrDefault())
    {
      case "wait":
        // The seconds use the invariant culture, so "0.5" parses the same everywhere.
        Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
        return;
      case "key":
        PlayerLoop.PressKey(Enum.Parse<KeyCode>(words[1]));
        break;
      case "click":
        // An optional third word picks among objects with the same name, e.g. "click btnClose 1"
        // takes the second. SendMessage calls the OnClick methods of that object's components.
        Find(words[1], words.Length > 2 ? int.Parse(words[2]) : 0)?.SendMessage("OnClick");
        break;
      case "enter":
      case "exit":
      case "hit":
        // The first name is passed as the other object and the second as the target. Enter or exit
        // sets the trigger flag.
        GameObject other = Find(words[1]), target = Find(words[2]);
        if (other == null || target == null)
        {
          return;
        }
        if (words[0] == "hit")
        {
          PlayerLoop.Collide(other, target);
        }
        else
        {
          PlayerLoop.Trigger(other, target, words[0] == "enter");
        }
        break;
      case "show":
        Show();
        return;
      case null:
        return;
      default:
        Console.WriteLine("unknown command: " + words[0]);
        return;
    }
    PlayerLoop.Frame(FrameTime);
  }

  public static void Wait(float seconds)
  {
    // Runs round(seconds × 30) frames: wait 0.5 gives 15 frames, and wait 0.01 rounds to 0 and
    // runs none.
    for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
    {
      PlayerLoop.Frame(FrameTime);
    }
  }

  // The index-th active object of that name, those of the popups first, as they lie above the screens.
  public static GameObject Find(string name, int index = 0)
  {
    GameObject[] popups = PopupManager.instance.gameObject.GetComponentsInChildren<Component>().Select(c => c.gameObject).ToArray();
    // Popup objects sort first because false orders before true, and OrderBy keeps the scene order
    // among equals. An index past the matches gives null.
    GameObject found = UnityEngine.Object.FindObjectsOfType<Component>().Select(c => c.gameObject).Distinct().Where(g => g.name == name)
      .OrderBy(g => !popups.Contains(g)).ElementAtOrDefault(index);
    if (found == null)
    {
      Console.WriteLine("nothing active is named " + name);
    }
    return found;
  }

  static void Show()
  {
    Console.WriteLine("screen: " + ScreenManager.Instance.CurrentScreen);
    foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
    {
      Console.WriteLine(label.gameObject.name + ": " + label.text);
    }
    foreach (UIButton button in UnityEngine.Object.FindObjectsOfType<UIButton>())
    {
      // A disabled button prints as [name x].
      Console.WriteLine("[" + button.gameObject.name + (button.isEnabled ? "]" : " x]"));
    }
  }
}
