/*
 * An options screen that shows the current language, which can be cycled with the next and
 * previous buttons or chosen from SelectLanguagePopup. Each change is applied through
 * GameManager.SetLanguage and the label is refreshed. Escape and the close button return to the
 * start screen.
 */
using System;
using UnityEngine;

public class OptionScreen : ScreenBase
{
  #region Properties
  public static OptionScreen Instance { get; set; }
  #endregion

  #region Fields
  public UILabel lblLanguage;
  #endregion

  #region Unity
  public override void Awake()
  {
    base.Awake();
    Instance = this;
  }

  private void Update()
  {
    if (Input.GetKeyDown(KeyCode.Escape))
    {
      OnCloseClick();
    }
  }

  public override void OnActive()
  {
    base.OnActive();

    UpdateLanguage();
  }
  #endregion

  #region Button Events
  public void OnCloseClick()
  {
    ScreenManager.Instance.SetScreen(GAME_SCREEN.StartScreen);
  }

  public void OnNextClick()
  {
    // Assumes ELanguage values run from 0 to len - 1, so cycling by index wraps: with 3 languages,
    // 2 goes to 0.
    int len = Enum.GetValues(typeof(ELanguage)).Length;
    int cur = (int)GameManager.Instance.Language;

    int next = (cur + 1) % len;
    GameManager.Instance.SetLanguage((ELanguage)next, true);
    UpdateLanguage();
  }

  public void OnPrevClick()
  {
    int len = Enum.GetValues(typeof(ELanguage)).Length;
    int cur = (int)GameManager.Instance.Language;

    // Adding len keeps the modulo operand non-negative, so 0 goes to len - 1.
    int prev = (cur -1 + len) % len;
    GameManager.Instance.SetLanguage((ELanguage)prev, true);
    UpdateLanguage();
  }

  public void OnSelectLanguageClick()
  {
    SelectLanguagePopup.Show();
  }
  #endregion

  public void UpdateLanguage()
  {
    lblLanguage.text = GameManager.LanguageTitles[GameManager.Instance.Language];
  }
}
