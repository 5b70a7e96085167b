/*
 * Hosts gameplay: activation sets the chapter background and asks InGameController to load the
 * map, and deactivation passes the call on to InGameController. Init refreshes the level label,
 * energy and star items, and counts consecutive plays of the same level. Two menu groups swap
 * visibility, with MenuGr shown during play and Menu2Gr as the opened menu, and Escape toggles
 * between them.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainScreen : ScreenBase {
  public static MainScreen Instance { get; set; }
  #region Properties
  private int LastChapterIndex { get; set; }
  private int LastLevelIndex { get; set; }
  private int PlayCount { get; set; }
  #endregion

  #region Fields
  public GameObject Menu2Gr;
  public GameObject MenuGr;
  public GameObject btnCheat;
  public GameObject btnDebug;
  public UILabel lblLevel;
  public EnergyManager Energy;
  public List<StarItem> ListStars;

  #endregion
  #region Unity
  public override void Awake()
  {
    base.Awake();
    Instance = this;

    btnCheat.SetActive(false);
  }

  public override void OnActive()
  {
    base.OnActive();

    Menu2Gr.SetActive(false);
    MenuGr.SetActive(true);

    BackgroundManager.Instance.SetBackground(GameManager.Instance.SelectedGroupLevel, true);

    InGameController.Instance.LoadMap();
  }

  public void Init() {

    // Each Init on the same chapter and level as the previous one raises PlayCount, and any other
    // level resets it to 0. The Resilience achievement is incremented once, when the count reaches
    // exactly 20.
    if (LastChapterIndex == GameManager.Instance.SelectedGroupLevel && LastLevelIndex == GameManager.Instance.SelectedLevel)
    {
      PlayCount++;

      if (PlayCount == 20)
      {
        GoogleServiceManager.Instance.IncrementAchievement(AchievementCode.Resilience, 1);
      }
    }
    else
    {
      PlayCount = 0;
    }
    LastChapterIndex = GameManager.Instance.SelectedGroupLevel;
    LastLevelIndex = GameManager.Instance.SelectedLevel;

    // The label is 1-based, so chapter index 1 with level index 4 shows 2-5.
    lblLevel.text = string.Format("{0}-{1}", GameManager.Instance.SelectedGroupLevel + 1, GameManager.Instance.SelectedLevel + 1);

    Menu2Gr.SetActive(false);
    MenuGr.SetActive(true);

    // Energy and stars are refreshed only when a map is loaded.
    if(InGameController.Instance.CurrentMap != null)
    {
      Energy.Init();
      foreach(StarItem star in ListStars)
      {
        star.Show();
      }
    }
    ToastPopup.Hide();
  }

  private void Update()
  {
    if(Input.GetKeyDown(KeyCode.Escape))
    {
      if (Menu2Gr.activeSelf)
      {
        OnCancelClick();
      }
      else
      {
        OnMenuClick();
      }
    }
  }

  public override void OnDeactive()
  {
    base.OnDeactive();

    InGameController.Instance.OnDeactive();
  }

  void InitAllReflect()
  {
    foreach (SpriteRenderer sr in FindObjectsOfType<SpriteRenderer>())
    {
      if (sr.gameObject.layer == LayerMask.NameToLayer("Reflect"))
      {
      }
    }
  }
  #endregion

  #region Button Events
  public void OnMenuClick()
  {
    Menu2Gr.SetActive(true);
    MenuGr.SetActive(false);
  }

  public void OnRetryNewClick() {
    // IsPlaying is cleared before LoadMap reloads the current level.
    InGameController.Instance.IsPlaying = false;
    InGameController.Instance.LoadMap();
  }

  public void OnHomeClick() {
    ScreenManager.Instance.SetScreen(GAME_SCREEN.ChonManChoiScreen);
  }

  public void OnCancelClick() {
    Menu2Gr.SetActive(false);
    MenuGr.SetActive(true);
  }

  public void OnCheatClick() {
  }
  #endregion
}
