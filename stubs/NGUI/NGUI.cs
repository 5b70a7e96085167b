// Small working replacement for the NGUI members that the game's scripts use: widgets, buttons and their
// event delegates, grid, scroll view, tweens, NGUITools and Localization. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
  public float alpha = 1f;
  public Color color = Color.white;
  public int width;
}

public class UISprite : UIWidget { }

public class UILabel : UIWidget
{
  public string text = "";
}

public class EventDelegate
{
  public delegate void Callback();
  Callback callback;
  public EventDelegate(Callback call) { callback = call; }
  public void Execute() { callback(); }
}

public class UIButton : MonoBehaviour
{
  public static UIButton current;
  public List<EventDelegate> onClick = new List<EventDelegate>();
  public bool isEnabled = true;

  void OnClick()
  {
    if (!isEnabled) return;
    current = this;
    foreach (EventDelegate del in onClick.ToList()) del.Execute();
    current = null;
  }
}

public class UIGrid : MonoBehaviour
{
  public float cellWidth = 200f;

  public void Reposition()
  {
    int index = 0;
    foreach (Transform child in transform)
    {
      child.localPosition = new Vector3(cellWidth * index++, 0f, 0f);
    }
  }
}

public class UIScrollView : MonoBehaviour
{
  public delegate void OnDragNotification();
  public OnDragNotification onDragStarted;
  public void ResetPosition() { transform.localPosition = Vector3.zero; }
}

public abstract class UITweener : MonoBehaviour
{
  public float duration = 1f;
  float factor;
  bool playing;

  public void ResetToBeginning()
  {
    factor = 0f;
    OnUpdate(0f);
  }

  public void PlayForward() { playing = true; }

  void Update()
  {
    if (!playing) return;
    factor = Mathf.Lerp(0f, 1f, factor + Time.deltaTime / duration);
    OnUpdate(factor);
    playing = factor < 1f;
  }

  protected abstract void OnUpdate(float factor);

  protected static T Begin<T>(GameObject go, float duration) where T : UITweener
  {
    T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
    tween.duration = duration;
    tween.factor = 0f;
    tween.PlayForward();
    return tween;
  }
}

public class TweenAlpha : UITweener
{
  public float from, to = 1f;
  protected override void OnUpdate(float factor) { GetComponent<UIWidget>().alpha = Mathf.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
  public Vector3 from, to;
  protected override void OnUpdate(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }

  public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
  {
    TweenPosition tween = Begin<TweenPosition>(go, duration);
    tween.from = go.transform.localPosition;
    tween.to = pos;
    return tween;
  }
}

public class TweenScale : UITweener
{
  public Vector3 from = Vector3.one, to = Vector3.one;
  protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }

  public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
  {
    TweenScale tween = Begin<TweenScale>(go, duration);
    tween.from = go.transform.localScale;
    tween.to = scale;
    return tween;
  }
}

public static class NGUITools
{
  public static float soundVolume = 1f;

  public static void DestroyChildren(Transform t)
  {
    foreach (Transform child in t)
    {
      child.parent = null;
      Object.Destroy(child.gameObject);
    }
  }
}

// Get(key) reads the TextAsset "Localization", a CSV whose first row is KEY,English,Vietnamese;
// language picks the column, and a missing key comes back as the key.
public static class Localization
{
  public static string language = "English";
  static List<string[]> rows;

  public static string Get(string key)
  {
    if (rows == null)
    {
      rows = (Resources.Load("Localization") as TextAsset).text.Split('\n').Select(l => l.TrimEnd('\r').Split(',')).ToList();
    }
    int column = System.Array.IndexOf(rows[0], language);
    string[] row = rows.FirstOrDefault(r => r[0] == key);
    return row == null || column < 0 ? key : row[column];
  }
}
