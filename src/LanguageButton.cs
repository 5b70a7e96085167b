/*
 * One language choice: Init stores its language and click action, SetSelected shows its mark, and
 * an OnClick message runs the stored action.
 */
using System;
using UnityEngine;

public class LanguageButton : MonoBehaviour
{
  #region Properties
  public ELanguage Language { get; set; }
  private Action ClickAction { get; set; }
  #endregion

  #region Fields
  public GameObject SelectedMark;
  #endregion

  #region Methods
  public void Init(ELanguage language, Action action)
  {
    Language = language;
    ClickAction = action;
  }

  public void SetSelected(bool selected)
  {
    SelectedMark.SetActive(selected);
  }

  private void OnClick()
  {
    ClickAction();
  }
  #endregion
}
