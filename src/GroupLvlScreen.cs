/*
 * Fills a scroll view grid with one GroupLevelItem per configured chapter when the screen object
 * wakes, then refreshes every item each time the screen is activated. Unlike ChonManChoiScreen, it
 * tracks no selected chapter and keeps no static instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class GroupLvlScreen : ScreenBase
{
  #region Properties

  public List<GroupLevelItem> ListGroupLevelItems { get; set; }
  #endregion

  #region Fields

  public UIScrollView ScrollView;
  public UIGrid Grid;

  #endregion

  #region Unity
  private void Awake()
  {
    NGUITools.DestroyChildren(Grid.transform);
    ListGroupLevelItems = new List<GroupLevelItem>();
    // Tao ra nhung item chon man
    for (int groupIndex = 0; groupIndex < ConfigManager.Instance.ListGroupLevels.Count; groupIndex++)
    {
      GameObject obj = Instantiate(Resources.Load("GUI/Items/GroupLevelItem")) as GameObject;
      obj.transform.parent = Grid.transform;
      obj.transform.localScale = Vector3.one;

      GroupLevelItem item = obj.GetComponent<GroupLevelItem>();
      item.Init(groupIndex);
      ListGroupLevelItems.Add(item);
    }
    Grid.Reposition();
    ScrollView.ResetPosition();
  }

  public override void OnActive()
  {
    base.OnActive();
    RefreshChapter();
  }
  #endregion

  #region Button Events
  public void RefreshChapter()
  {
    foreach (GroupLevelItem item in ListGroupLevelItems)
    {
      // Items are re-initialised with -1 on each activation, while each item's own chapter index
      // was passed once in Awake.
      item.Init(-1);
    }
  }

  public void OnBackClick()
  {
    ScreenManager.Instance.SetScreen(GAME_SCREEN.StartScreen);
  }
  #endregion
}
