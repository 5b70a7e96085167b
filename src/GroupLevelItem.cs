/*
 * Shows one chapter card. Init marks the card locked or unlocked, enables the levels reached and
 * labels each level with its stars. A level click stores the chapter and level in GameManager and
 * opens the main screen.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Thẻ một chapter: dấu khoá và các nút chọn màn
/// </summary>
public class GroupLevelItem : MonoBehaviour
{
  #region Properties
  public int GroupIndex { get; set; }
  #endregion

  #region Fields
  public GameObject LockMark;
  public List<UIButton> ListLevelButtons;
  #endregion

  #region Methods
  /// <summary>
  /// -1 refreshes the chapter already set
  /// </summary>
  public void Init(int group_index)
  {
    if (group_index >= 0)
    {
      GroupIndex = group_index;
    }
    bool unlocked = GameManager.Instance.CheckChapterUnlocked(GroupIndex);
    LockMark.SetActive(!unlocked);
    for (int i = 0; i < ListLevelButtons.Count; i++)
    {
      // With ListMaxLevels at 2, buttons 1 to 3 are enabled; a locked chapter disables all of
      // them.
      ListLevelButtons[i].isEnabled = unlocked && i <= GameManager.Instance.ListMaxLevels[GroupIndex];
      // For example, the third level with 2 stars reads "3 (2*)".
      ListLevelButtons[i].GetComponentInChildren<UILabel>().text = string.Format("{0} ({1}*)", i + 1, GameManager.Instance.ListGroupLevelResults[GroupIndex].ListLevelResults[i].StarCount);
    }
  }
  #endregion

  #region Button Events
  public void OnLevelClick()
  {
    GameManager.Instance.SelectedGroupLevel = GroupIndex;
    // UIButton.current is the button being clicked, so its index in the list is the level.
    GameManager.Instance.SelectedLevel = ListLevelButtons.IndexOf(UIButton.current);
    ScreenManager.Instance.SetScreen(GAME_SCREEN.MainScreen);
  }
  #endregion
}
